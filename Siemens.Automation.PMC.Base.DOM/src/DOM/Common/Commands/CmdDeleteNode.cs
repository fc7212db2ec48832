/*
 * Removes a node from its parent in a tree model as an undoable command and puts it back at its
 * old position on undo. The constructor records the node's index and, when the tree has a
 * director, asks it to create an update command for this command. Execute removes the node before
 * calling the base class, and UnExecute calls the base class before reinserting the node.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Framework;
using System.Reflection;
using log4net;


namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    public class CmdDeleteNode: CmdTreeModel
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region ResoureceText
        private static ResourceText typeName = new ResourceText("CmdDeleteNodeTypeName");
        #endregion

        #region properties
        private BaseNode nodeToBeDeleted;
        protected BaseNode parentNode;
        /// <summary>
        /// Taken at construction from the node's own Parent, while removal and reinsertion both use
        /// the parentNode argument.
        /// </summary>
        private int nodeIndex;
        #endregion

        public CmdDeleteNode(TreeModel treeModel, BaseNode nodeToBeDeleted, BaseNode parentNode,bool isMasterCommand, object navigationObject) : base(treeModel, isMasterCommand, navigationObject)
        {
            if (nodeToBeDeleted == null)
            {
               throw new ArgumentNullException("nodeToBeDeleted");
            }
            if (nodeToBeDeleted.Parent == null)
            {
                throw new ArgumentNullException("nodeToBeDeleted.Parent");
            }
            if (parentNode == null)
            {
                throw new ArgumentNullException("parentNode");
            }
            this.nodeToBeDeleted = nodeToBeDeleted;
            nodeIndex = nodeToBeDeleted.Parent.GetIndex(nodeToBeDeleted);
            this.parentNode = parentNode;
            // Only done when a director is set; a tree model without one gets no update command.
            if (treeModel.TreeModelDirector != null)
            {
                treeModel.TreeModelDirector.CreateTreeModelUpdateCommand(this, null);
            }
        }

        public override ResourceText TypeName
        {
            get { return CmdDeleteNode.typeName; }
        }

        #region commandbase

        protected override void Execute()
        {
            parentNode.Remove(nodeToBeDeleted);
            base.Execute();
        }

        protected override void UnExecute()
        {
            base.UnExecute();
            // Inserting at an index equal to the child count appends, so the old position is
            // restored whenever at least nodeIndex children remain. Example: index 3 with 2
            // children left falls to the else branch, which logs a warning and appends the node.
            if (parentNode.Children.Count >= nodeIndex)
            {
                parentNode.Insert(nodeIndex, nodeToBeDeleted);
            }
            else
            {
                logger.Warn("Node: " + nodeToBeDeleted.ToString()
                    + "is inserted at the end of its parentnode instead of index: " + nodeIndex);
                parentNode.Add(nodeToBeDeleted);
            }
        }
        #endregion

        #region override members
        public override string ToString()
        {
            return "'Delete node for element " + nodeToBeDeleted.Data.ToString() + " under node " + parentNode.ToString();
        }
        #endregion

        #region propertie
        public BaseNode NodeToBeDeleted
        {
            get { return nodeToBeDeleted; }
        }
        #endregion
    }
}
