using System;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
    /// <summary>
    /// Adds a node for an element under a parent node of a tree model.
    /// </summary>
    [Serializable]
    public class CmdCreateNode : CmdTreeModel
    {
        private BaseNode destinationParentNode;
        private BaseNode newNode;
        protected bool isFirstExecutionCompleted;

        public CmdCreateNode(TreeModel treeModel, BaseNode destinationParentNode,
            ConfigurableElement elementForNewNode, bool isMasterCommand, object navigationObject)
            : base(treeModel, isMasterCommand, navigationObject)
        {
            if (destinationParentNode == null)
            {
                throw new ArgumentNullException("destinationParentNode");
            }
            if (elementForNewNode == null)
            {
                throw new ArgumentNullException("elementForNewNode");
            }
            this.destinationParentNode = destinationParentNode;
            // The node is created once, so redo re-adds the same node instance.
            this.newNode = new BaseNode(elementForNewNode);
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        private static ResourceText typeName = new ResourceText("CmdCreateNodeTypeName");

        protected override void Execute()
        {
            this.destinationParentNode.Add(this.newNode);
            // The update commands for the other tree models are made on the first execution,
            // after the node is added.
            if (!isFirstExecutionCompleted)
            {
                if (this.TreeModel.TreeModelDirector != null)
                    TreeModel.TreeModelDirector.CreateTreeModelUpdateCommand(this, this.destinationParentNode);
                isFirstExecutionCompleted = true;
            }
            base.Execute();
        }

        protected override void UnExecute()
        {
            base.UnExecute();
            this.destinationParentNode.Remove(this.newNode);
        }

        public override string ToString()
        {
            return "'Create node for element " + this.newNode.Data.ToString() + " under node "
             + this.destinationParentNode.ToString();
        }

        public BaseNode NewNode
        {
            get { return this.newNode; }
        }

        public BaseNode DestinationParentNode
        {
            get { return this.destinationParentNode; }
        }
    }
}
