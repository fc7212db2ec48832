/*
 * Shows item trees as a checkbox tree view and lets the user pick one item, keeping only branches
 * that hold an item of one of the exclusive types, with an extra "(none)" node at the end. The
 * constructor builds the nodes from each ItemTree, appends "(none)", and then checks and selects
 * the node for the current item while m_IgnoreCheck is set. A user check, Return or Space raises
 * ItemClick with the chosen node and hides the panel. Unchecking a node reports the "(none)" node,
 * and Escape only hides the panel.
 */
using System.Windows.Forms;
using System.Drawing;
using System;

using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls.TreeExplorer;

namespace Siemens.Automation.PMC.Controls.TreeSelector
{
    public class Panel : Control
    {
        private InfoType m_InfoType;
        private ItemTreeView m_TreeView;
        private TreeNode m_TreeNodeNone;
        private Type[] m_ExclusiveTypes;

        /// <summary>
        /// True only while SetItem checks the preselected node, so that AfterCheck neither raises
        /// ItemClick nor hides the panel during construction.
        /// </summary>
        private bool m_IgnoreCheck;

		public event ImageListPanelEventHandler ItemClick;

		public Panel(ItemTree[] itemTrees, Item item, Type[] exclusiveTypes, InfoType infoType,bool b_ShowTreeNodes)
		{
			m_ExclusiveTypes = exclusiveTypes;
			m_TreeView = new ItemTreeView();
			m_InfoType = infoType;

			// 
			// treeView
			// 
			m_TreeView.AllowDrop = true;
			m_TreeView.BackColor = System.Drawing.SystemColors.ActiveCaption;
			m_TreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			m_TreeView.Changeable = false;
            m_TreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			m_TreeView.HideSelection = false;
			m_TreeView.InsertionRulerVisible = false;
			m_TreeView.LabelEdit = false;
			m_TreeView.Location = new System.Drawing.Point(0, 0);
			m_TreeView.Name = "m_TreeView";
			m_TreeView.ShowRootLines = true;
			m_TreeView.TabIndex = 0;
			m_TreeView.CheckBoxes = true;
			m_TreeView.KeyDown+=new KeyEventHandler(m_TreeView_KeyDown);
			m_TreeView.BeforeCheck += new TreeViewCancelEventHandler(m_TreeView_BeforeCheck);
			m_TreeView.AfterCheck+=new TreeViewEventHandler(m_TreeView_AfterCheck);
			m_TreeView.DrawNode+=new DrawTreeNodeEventHandler(this.treeView_DrawNode);
			this.Controls.Add(m_TreeView);

			foreach (ItemTree itemTree in itemTrees)
			    FillTreeView(itemTree, m_TreeView,b_ShowTreeNodes);

			// Added after all trees so it comes last; it has no Tag, so BeforeCheck never cancels
			// checking it.
			m_TreeNodeNone = new TreeNode("(none)");
			m_TreeView.Nodes.Add(m_TreeNodeNone);

			SetItem(item);
		}
        
		/// <summary>
		/// Matches the exact type only; BeforeCheck walks base types itself, while FillTreeView and
		/// SearchExclusiveType compare only the runtime type.
		/// </summary>
		public bool IsExclusiveType(Type type)
		{
			foreach (Type t in m_ExclusiveTypes) 
			{
				if (type == t)
					return true;
			}
			return false;
		}

		/// <summary>
		/// A check is cancelled when neither the node's tagged type nor any of its base types
		/// is in the exclusive list. Untagged nodes, such as "(none)" and tree root
		/// nodes, can always be checked.
		/// </summary>
		private void m_TreeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
		{
			if (e.Node.Tag != null)
			{
				Type type = e.Node.Tag.GetType();
				while (type != null && !IsExclusiveType(type))
				{
					type = type.BaseType;
				}
				if (type == null)
					// Knoten mit Basistyp aus exclusive list
					e.Cancel = true;
			}
		}

		/// <summary>
		/// Depth-first search that compares Tag by reference and returns the first match or null; a
		/// null item matches the first node without a Tag.
		/// </summary>
		private TreeNode SearchTreeNode(TreeNode treeNodeSearch, Item itemSearch)
		{
			if (treeNodeSearch.Tag == itemSearch)
				return treeNodeSearch;

			foreach (TreeNode treeNode in treeNodeSearch.Nodes)
			{
				TreeNode treeNodeResult = SearchTreeNode(treeNode,itemSearch);
				if (treeNodeResult != null)
					return treeNodeResult;
			}

			return null;
		}
		
		/// <summary>
		/// True when the item or any descendant has an exclusive type; recursion goes as deep as
		/// the item tree.
		/// </summary>
		private bool SearchExclusiveType(Item item)
		{
			if (IsExclusiveType(item.GetType()))
				return true;

			foreach (Item itemChild in item.Items)
			{
				if (SearchExclusiveType(itemChild) == true)
					return true;
			}

			return false;
		}

		private void SetItem(Item item)
		{
			// Searches the top-level nodes in order and stops at the first match; if nothing
			// matches, no node is checked or selected.
			foreach (TreeNode treeNode in m_TreeView.Nodes)
			{
				TreeNode treeNodeResult = SearchTreeNode(treeNode,item);
				if (treeNodeResult != null)
				{
					m_IgnoreCheck = true;
		            treeNodeResult.Checked = true;
					m_IgnoreCheck = false;

					m_TreeView.SelectedNode = treeNodeResult;

					return;
				}
			}
		}
		
		private void m_TreeView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (!m_IgnoreCheck)
			{
				if (e.Node.Checked == true)
				{
					if (ItemClick != null)
						ItemClick(this,new PanelEventArgs(e.Node));
				}
				else
				{
					// Nichts ausgewählt
					if (ItemClick != null)
						ItemClick(this,new PanelEventArgs(m_TreeNodeNone));
				}
				// Any user check or uncheck closes the panel after the event.
				Hide();
			}
		}
		
		private void m_TreeView_KeyDown(object sender, KeyEventArgs e)
		{
			// Forwards keys pressed in the tree view so that Return, Space and Escape reach the
			// panel's own handling.
			OnKeyDown(e);
		}

		/// <summary>
		/// An item gets a node only if its type is exclusive or a descendant's is. A folder whose
		/// only exclusive child is deeper down is still shown, but BeforeCheck cancels checking it
		/// unless one of its base types is exclusive.
		/// </summary>
		private void FillTreeView(Item item, TreeNodeCollection nodes)
		{
			bool bRes = false;

			if (IsExclusiveType(item.GetType()))
				bRes = true;
			else 
			{
				if (item.Items.Count > 0)
				{
					foreach (Item itemChild in item.Items)
					{
						if (SearchExclusiveType(itemChild) == true)
						{
							bRes = true;
							break;
						}
					}
				}
			}

			if (bRes)
			{
				string text = "";

				switch (m_InfoType)
				{
					case InfoType.Name:
						text = item.Name;
						break;
					case InfoType.Text:
						text = item.Text;
						break;
					// Text stays empty here, so the node shows no label.
					case InfoType.FullPath:
						break;
					case InfoType.Guid:
						text = item.ID.ToString();
						break;
					default:
						text = item.Name;
						break;
				}

				TreeNode node = new TreeNode(text);
				node.Tag = item;
				// The chained assignment gives the same image in the selected and unselected
				// states.
				node.ImageIndex =
					node.SelectedImageIndex = item.ImageIndex;
				if (nodes != null)
					nodes.Add(node);

				foreach (Item itemChild in item.Items)
					FillTreeView(itemChild, node.Nodes);
			}
		}

	    /// <summary>
	    /// With b_ShowTreeNodes set, each ItemTree gets an untagged root node named after it, even
	    /// if none of its items pass the filter; otherwise the items are added at the top level.
	    /// </summary>
	    private void FillTreeView(ItemTree itemTree, TreeView treeView,bool b_ShowTreeNodes)
	    {
	        TreeNodeCollection recentTreeNodes;

            if (b_ShowTreeNodes)
            {
                TreeNode rootNode = new TreeNode(itemTree.Name);
                if (treeView.Nodes != null)
                    treeView.Nodes.Add(rootNode);
                recentTreeNodes = rootNode.Nodes;
            }
            else
            {
                recentTreeNodes = treeView.Nodes;
            }

	        foreach (Item item in itemTree.Items)
	            FillTreeView(item, recentTreeNodes);

            // erste Ebene ist immer aufgeklappt
            if (treeView.Nodes.Count > 0)
            treeView.Nodes[0].Expand();
        }
		
		#region Key handling
		
		//
		//  without this function dialog key
		//  e.g. the ESC for the dialog are
		//  not forwarded
		//
		protected override bool IsInputKey(Keys keyData)
		{
			bool b = base.IsInputKey(keyData);

			switch(keyData)
			{
				// Reporting Return as an input key delivers it to OnKeyDown instead of letting the
				// dialog consume it; all other keys keep the base result.
				case Keys.Return:
					return true;

				default:
					break;
			}

			return b;
		}

		protected override void OnKeyDown(KeyEventArgs kea)
		{
			Keys keyCode = kea.KeyCode;

			switch(keyCode)
			{
				case Keys.Return:
				case Keys.Space:
					{
                        TreeNode tn = m_TreeView.SelectedNode;
                        // With no selected node or no subscriber, execution falls through to break
                        // and the panel stays open.
                        if (ItemClick != null && tn != null)
                        {
                            ItemClick(this, new PanelEventArgs(tn));
                            Hide();
                            return;
                        }
						break;
					}
					
				case Keys.Escape:
					{
						Hide();
						break;
					}
                default :
                    // when key is not returned no exit is done
                    break;  
			}
		}
		#endregion

		private void treeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
		{
			// Nodes with children are marked as not drawn by the default renderer, and this
			// handler paints nothing for them; leaf nodes are left unchanged.
			if(e.Node.Nodes.Count > 0)
			{
				e.DrawDefault = false;
			}
		}
    }
}
