using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
	/// <summary>
	/// Moves a node one position down among its siblings; undo puts it back at the index captured
	/// at construction.
	/// </summary>
	public class CmdMoveNodeDown : CommandBase
	{
		#region fields
        private static ResourceText typeName = new ResourceText("CmdMoveNodeDownTypeName");
		private BaseNode nodeToBeMovedDown;
		private BaseNode parentNode;
		private int index;
		#endregion

		#region constructor
		/// <summary>
		/// Create a new command.
		/// </summary>
		/// <param name="nodeToBeMovedDown">The node which is moved one step down. It musn't be that node which was last in the nodeList before the move.</param>
		/// <param name="navigationObject">The NavigationObject which is used for the navigation.</param>
		public CmdMoveNodeDown(BaseNode nodeToBeMovedDown, Object navigationObject)
            :base(navigationObject)
		{
			if (nodeToBeMovedDown == null)
				throw new ArgumentNullException("nodeToBeMovedDown");

			this.nodeToBeMovedDown = nodeToBeMovedDown;
			// A node without a parent throws NullReferenceException on the next line, not
			// ArgumentNullException.
			parentNode = nodeToBeMovedDown.Parent;
			index = nodeToBeMovedDown.Parent.GetIndex(nodeToBeMovedDown);
		}
		#endregion

		#region methods
		protected override void Execute()
		{
			// The node is removed before it is inserted, so index + 1 counts positions without it.
			// Example: at index 1 out of 3, it lands at index 2, the last place.
			parentNode.Remove(nodeToBeMovedDown);
			// If the node is already last, index + 1 is above the count of the remaining children,
			// and the insert fails.
			parentNode.Insert(index + 1, nodeToBeMovedDown);
		}

		protected override void UnExecute()
		{
			// Undo relies on the siblings keeping the same order as at construction, so the saved
			// index is still right.
			parentNode.Remove(nodeToBeMovedDown);
			parentNode.Insert(index, nodeToBeMovedDown);
		}

		public override ResourceText TypeName
		{
			get { return typeName; }
		}

		public override string ToString()
		{
			return "'Move down " + nodeToBeMovedDown.ToString() + " one step down.'";
		}
		#endregion
	}
}
