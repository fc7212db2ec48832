using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using log4net;
using System.Reflection;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Settings;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
	/// <summary>
	/// Command which deletes a node which is not the rootnode of the Treemodel
	/// </summary>
	public class CmdDeleteNode : CmdTreeModel
	{
		#region fields
		private static readonly ILog logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
		private static ResourceText typeName = new ResourceText("CmdDeleteNodeTypeName");
		private BaseNode nodeToBeDeleted;
		/// <summary>
		/// The parent node of the nodeToBeDeleted.
		/// </summary>
		protected BaseNode parentNode;
		private int nodeIndex;
		#endregion

		#region constructors
		/// <summary>
		/// Create a new command.
		/// </summary>
		/// <param name="treeModel">The treeModel on which the action is executed.</param>
		/// <param name="nodeToBeDeleted">The node which has to be deleted.</param>
		/// <param name="parentNode">The node which holds its parent.</param>
		/// <param name="isMasterCommand">True if the command is the last invoked command from the user!</param>
		/// <param name="navigationObject">The NavigationObject which is used for the navigation.</param>
		public CmdDeleteNode(TreeModel treeModel, BaseNode nodeToBeDeleted, BaseNode parentNode,
            bool isMasterCommand, Object navigationObject) : base(treeModel, isMasterCommand, navigationObject)
		{
			// The node must already be in a tree, because its index is taken from its current
			// parent.
			if (nodeToBeDeleted == null)
				throw new ArgumentNullException("nodeToBeDeleted");
			if (nodeToBeDeleted.Parent == null)
				throw new ArgumentNullException("nodeToBeDeleted.Parent");
			if (parentNode == null)
				throw new ArgumentNullException("parentNode");

			this.nodeToBeDeleted = nodeToBeDeleted;
			// The index is captured now, at construction, not when Execute runs; changes made to
			// the tree in between shift where undo puts the node back.
			nodeIndex = nodeToBeDeleted.Parent.GetIndex(nodeToBeDeleted);
			this.parentNode = parentNode;

			// The update command is registered with the director only when a director exists;
			// without one, no tree update is scheduled.
			if (treeModel.TreeModelDirector != null)
				treeModel.TreeModelDirector.CreateTreeModelUpdateCommand(this, null);
		}
		#endregion

		#region methods
		public override ResourceText TypeName
		{
			get { return typeName; }
		}

		/// <summary>
		/// Remove the node from the parent.
		/// This method is called when the ICommand does it first time.
		/// </summary>
		protected override void Execute()
		{
			// The node is removed from parentNode, while nodeIndex came from
			// nodeToBeDeleted.Parent; the two are expected to be the same node.
			parentNode.Remove(nodeToBeDeleted);
            base.Execute();
		}

		/// <summary>
		/// Undoes the operation done by ExecuteOperation.
		/// This method is called whenever UndoManager.UndoCommand() is called.
		/// </summary>
		protected override void UnExecute()
		{
            // The base undo runs first, before the node is reinserted.
            base.UnExecute();

			// An index equal to Count is still valid for Insert and appends the node; only an
			// index above Count falls back to Add with a warning.
			if (parentNode.Children.Count >= nodeIndex)
				parentNode.Insert(nodeIndex, nodeToBeDeleted);
			else
			{
				logger.Warn("Node: " + nodeToBeDeleted.ToString() + " is inserted at the end of its parentnode instead of index: " + nodeIndex);
				parentNode.Add(nodeToBeDeleted);
			}
		}

		/// <summary>
		/// Used in the GUI.
		/// </summary>
		/// <returns>Name of the command.</returns>
		public override string ToString()
		{
			return "'Delete node for element " + nodeToBeDeleted.Data.ToString() + " under node " + parentNode.ToString() + "'";
		}

		/// <summary>
		/// Gets the node which is going to be deleted.
		/// </summary>
		public BaseNode NodeToBeDeleted
		{
			get
			{
				return nodeToBeDeleted;
			}
		}
		#endregion
	}
}
