/*
 * Extends a DevExpress TreeList with an auto-filter row that has its own clear button, a custom
 * node filter, and shortcuts for expanding and collapsing. The constructor and InitializeComponent
 * put one shared RepositoryItemButtonEdit into the auto-filter row through CustomNodeCellEdit. The
 * Escape key, the mouse and the editor button all route through ClearAutoFilterNode, which first
 * empties the filter text and, once it is empty, hides the row. The FilterNode handler replaces
 * default filtering with a case-insensitive substring match, done by IsNodeMatchFilter, against
 * every column of a node and its descendants. A collapse with Shift or Control held runs the
 * nested CollapseAllChildrenOperation over the node iterator.
 */
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using DevExpress.Accessibility;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.ViewInfo;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    public class BaseTreeList : TreeList, IAccessibleGrid
    {
        #region Private

        private readonly IContainer components = new Container();
        /// <summary>
        /// One editor instance is shared by every auto-filter cell; it is registered in components
        /// so Dispose releases it with the control.
        /// </summary>
        private readonly RepositoryItemButtonEdit m_RepositoryItemButtonEditAutoFilter = new RepositoryItemButtonEdit();

        #endregion

        #region Constructor

        public BaseTreeList()
        {
            InitializeComponent();
            m_RepositoryItemButtonEditAutoFilter.TextEditStyle = TextEditStyles.Standard;
            // The default buttons are replaced by exactly one Delete button; this_MouseDown looks
            // up Buttons[0] and expects it to be that button.
            m_RepositoryItemButtonEditAutoFilter.Buttons.Clear();
            m_RepositoryItemButtonEditAutoFilter.Buttons.Add(new EditorButton(ButtonPredefines.Delete));
            m_RepositoryItemButtonEditAutoFilter.ButtonPressed += (s, e) => { ClearAutoFilterNode(s as TextEdit); };
            m_RepositoryItemButtonEditAutoFilter.EditValueChanged += (s, e) =>
            {
                // Whenever the filter text ends up empty, the auto-filter row is hidden rather
                // than left showing a blank filter.
                if (string.IsNullOrEmpty(((TextEdit)s).EditValue as string))
                    OptionsView.ShowAutoFilterRow = false;
            };
            components.Add(m_RepositoryItemButtonEditAutoFilter);
            FilterNode += (s, e) =>
            {
                var treeList = (TreeList)s;
                var columns = e.Node.TreeList.Columns;
                // With no columns or no active filter the event is left unhandled, so the
                // TreeList's own filtering applies.
                if (columns.Count == 0 || string.IsNullOrEmpty(treeList.ActiveFilterString))
                    return;

                // A node stays visible if any column matches it or one of its descendants; visible
                // nodes are expanded so that matches deep in the tree show.
                e.Node.Visible = columns.Any(c => IsNodeMatchFilter(e.Node, c));
                e.Node.Expanded = e.Node.Visible;

                // The event is marked handled so the built-in filter result does not override the
                // visibility set above.
                e.Handled = true;
            };
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseTreeList));
            ((ISupportInitialize)(this)).BeginInit();
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            DataMember = Resource.String1;
            OptionsBehavior.EnableFiltering = true;
            OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            OptionsView.ShowIndicator = false;
            CustomNodeCellEdit += this_CustomNodeCellEdit;
            EditorKeyDown += this_EditorKeyDown;
            MouseDown += this_MouseDown;
            ((ISupportInitialize)(this)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        #region Public

        /// <summary>
        /// Disposing the container also disposes the auto-filter editor added to it in the
        /// constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (FocusedNode != null)
            {
                // Left collapses and Right expands the focused node before the base handles the
                // key, so normal navigation still follows.
                switch (e.KeyCode)
                {
                    case Keys.Left:
                        FocusedNode.Expanded = false;
                        break;
                    case Keys.Right:
                        FocusedNode.Expanded = true;
                        break;
                }
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Keystrokes are offered to the filtering extension first, with the column name
            // "Name"; the base only sees keys it left unhandled.
            this.HandleFilteringKeyPress(e, "Name");
            if (!e.Handled)
            {
                base.OnKeyPress(e);
            }
        }

        protected override void RaiseAfterExpand(TreeListNode node)
        {
            // The equality test means exactly Shift or exactly Control; Shift and Control held
            // together do not trigger the recursive expand.
            if ((ModifierKeys == Keys.Shift) || (ModifierKeys == Keys.Control))
                node.ExpandAll();
            base.RaiseAfterExpand(node);
        }

        protected override void RaiseAfterCollapse(TreeListNode node)
        {
            if ((ModifierKeys == Keys.Shift) || (ModifierKeys == Keys.Control))
                this.NodesIterator.DoOperation(new CollapseAllChildrenOperation(node));
            base.RaiseAfterCollapse(node);
        }

        IAccessibleGridRow IAccessibleGrid.GetRow(int index)
        {
            return new BaseTreeListAccessibleDataRow(this, index);
        }

        #endregion

        #region Methods

        private void this_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            // Only the auto-filter row gets the button editor; ordinary node cells keep their
            // normal editors.
            if (e.Node == Nodes.AutoFilterNode)
            {
                e.RepositoryItem = m_RepositoryItemButtonEditAutoFilter;
            }
        }

        private void this_EditorKeyDown(object sender, KeyEventArgs e)
        {
            var treeList = (TreeList)sender;
            if (treeList.ActiveEditor is TextEdit editor)
            {
                // Escape in the auto-filter row clears its text, or hides the row when the text is
                // already empty.
                if (e.KeyCode == Keys.Escape && treeList.FocusedNode == treeList.Nodes.AutoFilterNode)
                {
                    this.ClearAutoFilterNode(editor);
                }

                // The editor's own key handling decides the handled state of the tree's key event.
                e.Handled = editor.HandleEditorKeyDown(e.KeyCode);
            }
        }

        private void this_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (CalcHitInfo(new Point(e.X, e.Y)).Node != Nodes.AutoFilterNode)
            {
                return;
            }

            // The casts rely on the first auto-filter cell using the button editor assigned in
            // this_CustomNodeCellEdit; args is null when that button has no layout info.
            var args = ((ButtonEditViewInfo)((CellInfo)ViewInfo.AutoFilterRowInfo.Cells[0]).EditorViewInfo).ButtonInfoByButton(m_RepositoryItemButtonEditAutoFilter.Buttons[0]);

            if (args != null)
            {
                if (args.Bounds.Contains(e.X, e.Y))
                {
                    // Focusing the auto-filter row and opening its editor makes ActiveEditor the
                    // filter TextEdit that ClearAutoFilterNode works on.
                    FocusedNode = Nodes.AutoFilterNode;

                    ShowEditor();

                    var editor = ActiveEditor as TextEdit;
                    ClearAutoFilterNode(editor);
                    ClearAutoFilterNode(editor);
                }
            }
        }

        /// <summary>
        /// Clears in two steps: text that is not empty is reset to an empty string, and text that
        /// is already empty hides the auto-filter row. A null editor is ignored.
        /// </summary>
        private void ClearAutoFilterNode(TextEdit textEdit)
        {
            if (textEdit != null)
            {
                if (string.IsNullOrEmpty(textEdit.EditValue as string))
                    OptionsView.ShowAutoFilterRow = false;
                else
                    textEdit.EditValue = "";
            }
        }

        private bool IsNodeMatchFilter(TreeListNode node, TreeListColumn column)
        {
            // Takes the text between single quotes in the active filter string, e.g.
            // "Contains([Name], 'pump')" yields "pump"; because the class excludes ')', the match
            // ends before the closing parenthesis.
            var filterValue = Regex.Match(node.TreeList.ActiveFilterString, @"\'([^)]*)\'").Groups[1].Value;
            if (node.GetDisplayText(column).Contains(filterValue, StringComparison.CurrentCultureIgnoreCase))
                return true;

            // Recurses depth-first, so a parent matches when the text of any descendant in the
            // same column matches.
            foreach (TreeListNode child in node.Nodes)
            {
                if (IsNodeMatchFilter(child, column))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Tree-iterator operation that collapses one node and all of its descendants, visiting
        /// only the path to that node and the subtree below it.
        /// </summary>
        internal class CollapseAllChildrenOperation : TreeListOperation
        {
            private readonly TreeListNode m_ProcessedNode;
            private bool isProcessedNodeVisited;

            public override bool NeedsFullIteration
            {
                get { return false; }
            }

            public CollapseAllChildrenOperation(TreeListNode procNode)
            {
                this.m_ProcessedNode = procNode;
            }

            public override bool CanContinueIteration(TreeListNode node)
            {
                return (!isProcessedNodeVisited || node == m_ProcessedNode || node.HasAsParent(m_ProcessedNode));
            }

            public override void Execute(TreeListNode node)
            {
                // Nodes outside the processed subtree are visited only as the path down to it and
                // are left unchanged.
                if (node.HasAsParent(m_ProcessedNode) || node == m_ProcessedNode)
                {
                    node.Expanded = false;
                }
            }

            public override bool NeedsVisitChildren(TreeListNode node)
            {
                if (!node.HasChildren) return false;
                // Children are visited only for the processed node, its descendants and its
                // ancestors, which together form the path from the root to it.
                return (node == m_ProcessedNode) || (node.HasAsParent(m_ProcessedNode) || m_ProcessedNode.HasAsParent(node));
            }
        }
        #endregion
    }
}
