/*
 * Moves a tree node one position earlier among its parent's children, and can undo that move. The
 * constructor takes the parent and the node's position once, and both Execute and UnExecute work
 * from that snapshot: Execute removes the node and puts it back at the position minus one, and
 * UnExecute puts it back at the recorded position.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
	public class CmdMoveNodeUp : CommandBase
	{
		private static readonly ResourceText typeName = new ResourceText("CmdMoveNodeUpTypeName");
		private BaseNode nodeToBeMovedUp;
		private BaseNode parentNode;
		private int index;
		public CmdMoveNodeUp(BaseNode nodeToBeMovedUp, object navigationObject) : base(navigationObject)
		{
			if (nodeToBeMovedUp == null)
			{
				throw new ArgumentNullException("nodeToBeMovedUp");
			}
			this.nodeToBeMovedUp = nodeToBeMovedUp;
			this.parentNode = nodeToBeMovedUp.Parent;
			// The index is fixed here and not read again later, so redo and undo land in the same
			// places: a node at 3 goes to 2 on Execute and back to 3 on UnExecute.
			this.index = nodeToBeMovedUp.Parent.GetIndex(nodeToBeMovedUp);
		}
		protected override void Execute()
		{
			this.parentNode.Remove(this.nodeToBeMovedUp);
			this.parentNode.Insert(this.index - 1, this.nodeToBeMovedUp);
		}
		protected override void UnExecute()
		{
			this.parentNode.Remove(this.nodeToBeMovedUp);
			this.parentNode.Insert(this.index, this.nodeToBeMovedUp);
		}
		public override ResourceText TypeName
		{
			get
			{
				return CmdMoveNodeUp.typeName;
			}
		}
		public override string ToString()
		{
			return "'Move node " + this.nodeToBeMovedUp.ToString() + " one step up.'";
		}
	}
}
