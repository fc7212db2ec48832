/*
 * Clones a tree node's element under a new parent as one undoable command, and with moveSubNodes
 * clones the whole subtree. The constructor builds the complete command tree up front: one
 * CmdCloneElementAndCreateNode for this node, plus one CmdCloneNode per child that targets the
 * node created by the parent's command. Execute clones this node's element before its children,
 * and UnExecute undoes the children first. Create picks a subclass for nodes under a Medium, which
 * after cloning points each cloned CapacityUnit at the clone of its work base unit.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
    public class CmdCloneNode : CmdTreeModel
    {
        #region ResoureceText
        private static ResourceText typeName = new ResourceText("CmdCloneNodeTypeName");
        #endregion

        #region properties
        protected BaseNode destinationParentNode;
        protected BaseNode nodeToBeCloned;
        /// <summary>
        /// Direct child clone commands, in child order; the list is empty when moveSubNodes is
        /// false, and each command holds its own children in turn.
        /// </summary>
        private IList<CmdCloneNode> cmdCloneSubNodes = new List<CmdCloneNode>();
        protected bool moveSubNodes;
        private CmdCloneElementAndCreateNode cmdCloneElementAndCreateNode;
        #endregion

        #region constructors
        /// <summary>
        /// This constructor is protected, so outside callers go through Create, which repeats the
        /// same null checks before choosing the class.
        /// </summary>
        protected CmdCloneNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, BaseNode nodeToBeCloned,bool moveSubNodes,bool isMasterCommand, object navigationObject)
            : base(treeModel, isMasterCommand, navigationObject)
        {
            if (destinationParentNode == null)
            {
                throw new ArgumentNullException("destinationParentNode");
            }
            if (nodeToBeCloned == null)
            {
                throw new ArgumentNullException("nodeToBeCloned");
            }
            if (nodeToBeCloned.Data == null)
            {
                throw new ArgumentNullException("nodeToBeCloned.Data");
            }
            this.destinationParentNode = destinationParentNode;
            this.nodeToBeCloned = nodeToBeCloned;
            this.moveSubNodes = moveSubNodes;
            cmdCloneElementAndCreateNode = CmdCloneElementAndCreateNode.Create(projectBase, treeModel, destinationParentNode, nodeToBeCloned.Data, isMasterCommand, navigationObject);
            if (moveSubNodes)
            {
                foreach (BaseNode node in nodeToBeCloned.Children)
                {
                    // Each child targets NewNode of this node's create command, so that node must
                    // already be non-null here or the child's null check throws. Going through
                    // Create recurses, so the whole subtree is built now and each level chooses
                    // its own class.
                    cmdCloneSubNodes.Add(CmdCloneNode.Create(projectBase, treeModel, cmdCloneElementAndCreateNode.CmdCreateNode.NewNode, node, moveSubNodes, isMasterCommand, navigationObject));
                }
            }
        }

        public static CmdCloneNode Create(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, BaseNode nodeToBeCloned,bool moveSubNodes,bool isMasterCommand, object navigationObject)
        {
            if (destinationParentNode == null)
            {
                throw new ArgumentNullException("destinationParentNode");
            }
            if (nodeToBeCloned == null)
            {
                throw new ArgumentNullException("nodeToBeCloned");
            }
            if (nodeToBeCloned.Data == null)
            {
                throw new ArgumentNullException("nodeToBeCloned.Data");
            }
            // The class is chosen from the data of the node that GetFirstAncestorNotOfType(Folder)
            // returns; a Medium there selects CmdCloneMediumNode.
            if (nodeToBeCloned.GetFirstAncestorNotOfType(typeof(Folder)).Data is Medium)
            {
                return new CmdCloneMediumNode(projectBase, treeModel, destinationParentNode, nodeToBeCloned, moveSubNodes, isMasterCommand, navigationObject);
            }
            return new CmdCloneNode(projectBase, treeModel, destinationParentNode, nodeToBeCloned, moveSubNodes, isMasterCommand, navigationObject);
        }

        #endregion

        #region properties
        public ConfigurableElement ClonedElement
        {
            get
            {
                // Reads the data of the node made by the inner create command;
                // GetClonedElementBySourceElementID uses this to map a source element to its
                // clone.
                return cmdCloneElementAndCreateNode.CmdCreateNode.NewNode.Data;
            }
        }

        public ConfigurableElement ElementToBeCloned
        {
            get
            {
                return nodeToBeCloned.Data;
            }
        }
        #endregion 

        #region commandbase
        protected override void Execute()
        {
            // This node's element and node are created before the children run, because each child
            // command creates its node under that new node.
            cmdCloneElementAndCreateNode.ExecuteCommand();
            AddNewExecutedCommandForRollback(cmdCloneElementAndCreateNode);
            foreach (CmdCloneNode cmd in cmdCloneSubNodes)
            {
                cmd.ExecuteCommand();
                AddNewExecutedCommandForRollback(cmd);
            }
        }

        protected override void UnExecute()
        {
            // Undo runs in the opposite order to Execute: the sub-node commands first, then this
            // node's own clone command.
            foreach (CmdCloneNode cmd in cmdCloneSubNodes)
            {
                cmd.UnExecuteCommand();
                AddNewUnExecutedCommandForRollback(cmd);
            }
            cmdCloneElementAndCreateNode.UnExecuteCommand();
            AddNewUnExecutedCommandForRollback(cmdCloneElementAndCreateNode);
        }
        #endregion

        #region override members
        public override string ToString()
        {
            return "'Clone node " + nodeToBeCloned.ToString() + " under node " + destinationParentNode.ToString() + "'";
        }
        #endregion 
        
        #region properties
        public override ResourceText TypeName
        {
            get { return CmdCloneNode.typeName; }
        }

        #endregion

        /// <summary>
        /// Used for nodes under a Medium; it adds a relinking pass after the ordinary clone.
        /// </summary>
        protected class CmdCloneMediumNode : CmdCloneNode
        {
            #region ResoureceText
            private static ResourceText typeName = new ResourceText("CmdCloneMediumNodeTypeName");
            #endregion

            #region constructors
            public CmdCloneMediumNode(ProjectBase projectBase, TreeModel treeModel, BaseNode destinationParentNode, BaseNode nodeToBeCloned, bool moveSubNodes,bool isMasterCommand, object navigationObject)
                : base(projectBase, treeModel, destinationParentNode, nodeToBeCloned, moveSubNodes,isMasterCommand, navigationObject)
            {

            }
            #endregion

            #region properties
            public override ResourceText TypeName
            {
                get { return CmdCloneMediumNode.typeName; }
            }
            #endregion

            #region commandbase
            protected override void Execute()
            {
                // After base.Execute every direct sub-node has been cloned, so the lookups below
                // can find the clones.
                base.Execute();
                if (cmdCloneElementAndCreateNode.ElementToBeCloned is Medium || cmdCloneElementAndCreateNode.ElementToBeCloned is Folder)
                {
                    foreach (CmdCloneNode cmd in cmdCloneSubNodes)
                    {
                        // Example: a Medium with children C, a CapacityUnit whose WorkBaseUnit is
                        // W, and W itself; after cloning, C' gets WorkBaseUnit W'. Only direct
                        // child commands are scanned. When W was not cloned among them, the lookup
                        // returns null and that null is assigned.
                        if (cmd.ElementToBeCloned is CapacityUnit && (cmd.ElementToBeCloned as CapacityUnit).WorkBaseUnit != null)
                        {
                            CapacityUnit clonedCap = GetClonedElementBySourceElementID((cmd.ElementToBeCloned as CapacityUnit).ID) as CapacityUnit;
                            WorkUnit clonedWork = GetClonedElementBySourceElementID((cmd.ElementToBeCloned as CapacityUnit).WorkBaseUnit.ID) as WorkUnit;
                            clonedCap.WorkBaseUnit = clonedWork;
                        }
                    }
                }
            }

            protected override void UnExecute()
            {
                base.UnExecute();
            }
            #endregion

            #region override members
            public override string ToString()
            {
                return "'Clone Medium " + nodeToBeCloned.ToString() + " under node " + destinationParentNode.ToString();
            }
            #endregion

            #region private
            /// <summary>
            /// Linear search of the direct sub-commands by source ID; it returns the clone from the
            /// first match, or null when no direct child cloned that ID.
            /// </summary>
            private ConfigurableElement GetClonedElementBySourceElementID(int elementID)
            {
                foreach (CmdCloneNode cmd in cmdCloneSubNodes)
                {
                    if (cmd.ElementToBeCloned.ID == elementID)
                    {
                        return cmd.ClonedElement;
                    }
                }
                return null;
            }


            #endregion
        }
    }
}
