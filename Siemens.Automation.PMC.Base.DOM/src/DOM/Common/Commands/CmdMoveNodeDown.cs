/*
 * Moves one tree node a single position later among its parent's children, as an undoable command.
 * The constructor records the node, its parent and its current index; Execute and UnExecute both
 * reuse those three stored values.
 */
using System;
using System.Collections.Generic;
using System.Timers;

using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    public class CmdMoveNodeDown : CommandBase
    {

        static private ResourceText typeName = new ResourceText("CmdMoveNodeDownTypeName");

        /// <summary>
        /// The node being moved; it is the object that is removed and reinserted, so the same
        /// instance keeps its place in the tree.
        /// </summary>
        private BaseNode nodeToBeMovedDown;
        /// <summary>
        /// Parent and index are captured once, at construction, so undo returns the node to the
        /// position it had when the command was created.
        /// </summary>
        private BaseNode parentNode;
        private int index;


        public CmdMoveNodeDown(BaseNode nodeToBeMovedDown, object navigationObject)
            : base(navigationObject)
        {
            if (nodeToBeMovedDown == null)
            {
                throw new ArgumentNullException("nodeToBeMovedDown");
            }



            this.nodeToBeMovedDown = nodeToBeMovedDown;
            this.parentNode = nodeToBeMovedDown.Parent;
            // The index is read from the parent's current order before any move happens, which
            // makes it the restore point for UnExecute.
            this.index = nodeToBeMovedDown.Parent.GetIndex(nodeToBeMovedDown);
        }

        protected override void Execute()
        {
            this.parentNode.Remove(this.nodeToBeMovedDown);
            // Removing first shifts later siblings left by one, so index + 1 now lands after the
            // former next sibling: children A,B,C with B at 1 become A,C and then A,C,B.
            this.parentNode.Insert(index + 1, this.nodeToBeMovedDown);

        }

        protected override void UnExecute()
        {
            this.parentNode.Remove(this.nodeToBeMovedDown);
            // Removing and inserting at the stored index restores A,B,C from A,C,B.
            this.parentNode.Insert(index, this.nodeToBeMovedDown);
        }


        #region Properties
        public override ResourceText TypeName
        {
            get { return typeName; }
        }
        #endregion

        public override string ToString()
        {
            return "'Move down " + this.nodeToBeMovedDown.ToString() + " one step down.'";
        }

    }
}
