/*
 * Clones a tree node, and optionally its whole subtree, under a new parent as one undoable
 * command. The constructor builds the full command tree up front. It creates one
 * CmdCloneElementAndCreateNode for the node's own element and, when moveSubNodes is set, one
 * nested CmdCloneNode per child that targets the node the element command will create. Execute
 * runs the parent step first and then each child in turn, and UnExecute undoes the children before
 * the parent, so copies are created top-down and removed bottom-up. Every subcommand that is
 * executed or undone is recorded for rollback, with no flag to turn this off.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
    public class CmdCloneNode : CmdTreeModel
    {
        #region attributes
        protected BaseNode destinationParentNode;
        protected BaseNode nodeToBeCloned;
        protected bool moveSubNodes;

        private static ResourceText typeName = new ResourceText("CmdCloneNodeTypeName");

        #endregion

        #region factory
        public static CmdCloneNode Create(ProjectBase projectBase,
                                          TreeModel treeModel,
                                          BaseNode destinationParentNode,
                                          BaseNode nodeToBeCloned,
                                          bool moveSubNodes,
                                          bool isMasterCommand,
                                          object navigationObject)
        {
            if (destinationParentNode == null) throw new ArgumentNullException("destinationParentNode");
            if (nodeToBeCloned == null) throw new ArgumentNullException("nodeToBeCloned");
            // A node without Data is rejected because the element clone is built from that Data.
            if (nodeToBeCloned.Data == null) throw new ArgumentNullException("nodeToBeCloned.Data");

            return new CmdCloneNode(projectBase, treeModel, destinationParentNode, nodeToBeCloned, moveSubNodes, isMasterCommand, navigationObject);
        }
        #endregion   
             
        /// <summary>
        /// Holds one nested command per child of nodeToBeCloned, in the children's order, and stays
        /// empty when moveSubNodes is false.
        /// </summary>
        private IList<CmdCloneNode> cmdCloneSubNodes = new List<CmdCloneNode>();
        private CmdCloneElementAndCreateNode cmdCloneElementAndCreateNode;

        protected CmdCloneNode(ProjectBase projectBase,
                               TreeModel treeModel,
                               BaseNode destinationParentNode,
                               BaseNode nodeToBeCloned, 
                               bool moveSubNodes,
                               bool isMasterCommand,
                               object navigationObject)
            : base(treeModel, isMasterCommand, navigationObject)
        {
            if (destinationParentNode == null) throw new ArgumentNullException("destinationParentNode");
            if (nodeToBeCloned == null) throw new ArgumentNullException("nodeToBeCloned");
            if (nodeToBeCloned.Data == null) throw new ArgumentNullException("nodeToBeCloned.Data");

            this.destinationParentNode = destinationParentNode;
            this.nodeToBeCloned = nodeToBeCloned;
            this.moveSubNodes = moveSubNodes;

            cmdCloneElementAndCreateNode = CmdCloneElementAndCreateNode.Create(projectBase, 
                                                                               treeModel,
                                                                               destinationParentNode,                                                                               
                                                                               nodeToBeCloned.Data,
                                                                               isMasterCommand,
                                                                               navigationObject);

            if (moveSubNodes)
            {
                foreach (BaseNode childNode in nodeToBeCloned.Children)
                {
                    // Each child's destination is the NewNode of this node's create command, read
                    // here before anything has executed, so the nested commands are bound to that
                    // node object when built. The recursion passes moveSubNodes, which is true at
                    // this point, to every level, so the whole subtree is covered.
                    cmdCloneSubNodes.Add(Create(projectBase,
                                                treeModel,
                                                cmdCloneElementAndCreateNode.CmdCreateNode.NewNode, 
                                                childNode,
                                                moveSubNodes,
                                                isMasterCommand,
                                                navigationObject));
                }
            }
        }

        public ConfigurableElement ClonedElement
        {
            get
            {
                // Reads the element through the new node held by the inner create command, not
                // through the source node.
                return this.cmdCloneElementAndCreateNode.CmdCreateNode.NewNode.Data;
            }
        }

        public ConfigurableElement ElementToBeCloned
        {
            get
            {
                return this.nodeToBeCloned.Data;
            }
        }

        /// <summary>
        /// Example: cloning A, whose children are B (which has child D) and C, with moveSubNodes
        /// set creates A', then B', then D', then C'.
        /// </summary>
        protected override void Execute()
        {
            cmdCloneElementAndCreateNode.ExecuteCommand();                       
            
            AddNewExecutedCommandForRollback(this.cmdCloneElementAndCreateNode);

            foreach (CmdCloneNode child in cmdCloneSubNodes)
            {
                child.ExecuteCommand();                
                AddNewExecutedCommandForRollback(child);
            }
        }

        /// <summary>
        /// Children are undone in list order, and each undoes its own subtree before its own node;
        /// this node's element and node go last. For the example above, the copies are removed in
        /// the order D', B', C', A'.
        /// </summary>
        protected override void UnExecute()
        {
            foreach (CmdCloneNode child in cmdCloneSubNodes)
            {
                child.UnExecuteCommand();                
                AddNewUnExecutedCommandForRollback(child);
            }

            this.cmdCloneElementAndCreateNode.UnExecuteCommand();            
            AddNewUnExecutedCommandForRollback(this.cmdCloneElementAndCreateNode);            
        }
             
        /// <summary>
        /// Returns string representation for debugging and logging
        /// </summary>
        /// <returns>String representation of command</returns>
        public override string ToString()
        {
            return "\'Clone node " + nodeToBeCloned.ToString() + " under node " + destinationParentNode.ToString() + "\'";
        }

        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }
    }
}
