#region namespaces

using System;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;

#endregion namespaces

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
	/// <summary>
	/// Summary description for CmdMoveNodeUp.
	/// </summary>
	public class CmdMoveNodeUp : CommandBase
	{
		#region fields

		private BaseNode nodeToBeMovedUp;
		private BaseNode parentNode;
		private int index;
		#endregion fields

		#region constructor
		/// <summary>
		/// Constructor for change node up command
		/// </summary>
		/// <param name="nodeToBeMovedUp">Tree node which should be moved up</param>
		/// <param name="navigationObject">Object on which the main window should be navigated to</param>
		public CmdMoveNodeUp(BaseNode nodeToBeMovedUp,object navigationObject) : base(navigationObject)
		{
			// The parent is read right after, so the node must also already be attached to a
			// parent.
			if(nodeToBeMovedUp == null) throw new ArgumentNullException("nodeToBeMovedUp");
			this.nodeToBeMovedUp = nodeToBeMovedUp;
			
			parentNode = nodeToBeMovedUp.Parent;
			// The position is captured once, at construction, so Execute and UnExecute both work
			// from the original index; e.g. index 3 moves to 2 and undo returns it to 3.
			index = nodeToBeMovedUp.Parent.GetIndex(nodeToBeMovedUp);
		}
		#endregion constructor

		#region Execute
		/// <summary>
		/// Main execution methode
		/// </summary>
		protected override void Execute()
		{
			parentNode.Remove(nodeToBeMovedUp);
			// Removing first shifts later siblings down, so index - 1 is the slot just above the
			// original position; an index of 0 gives -1 here.
			parentNode.Insert(index - 1,nodeToBeMovedUp);
		}
		#endregion Execute

		#region UnExecute
		/// <summary>
		/// Main unexecution methode
		/// </summary>
		protected override void UnExecute()
		{
			// Undo relies on the node still sitting at index - 1 under the same parent, as left by
			// Execute.
			parentNode.Remove(nodeToBeMovedUp);
			parentNode.Insert(index, nodeToBeMovedUp);
		}
		#endregion UnExecute

		#region TypeName
		/// <summary>
		/// Name of this Command.
		/// </summary>
		/// <returns>English name</returns>
		private static ResourceText typeName = new ResourceText("CmdMoveNodeUpTypeName");


		public override ResourceText TypeName
		{
			get
			{
				return typeName;
			}
		}
		#endregion TypeName

		#region ToString()
		/// <summary>
		/// English string representation of this command.
		/// </summary>
		public override string ToString()
		{
			return @"'Move node " + this.nodeToBeMovedUp.ToString() + " one step up.'";
		}
		#endregion ToString()
	}
}
