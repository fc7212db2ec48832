using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
    /// <summary>
    /// Moves a node with its sub nodes below another parent node.
    /// </summary>
    public class CmdMoveNode : CmdTreeModel
    {
        private static ResourceText typeName = new ResourceText("CmdMoveNodeTypeName");

        private BaseNode nodeToBeMoved;
        private BaseNode sourceParentNode;
        private BaseNode destinationParentNode;
        private int nodeIndex;

        public static CmdMoveNode Create(TreeTypeEnum srcTreeModelType, BaseNode srcNode, Guid srcProjectGuid,
            TreeModel dstTreeModel, BaseNode dstParentNode, bool moveSubNodes, bool isMasterCommand, object navigationObject)
        {
            if (srcNode == null) throw new ArgumentNullException("srcNode");
            if (srcNode.Parent == null) throw new ArgumentNullException("srcNode.Parent");
            if (dstParentNode == null) throw new ArgumentNullException("dstParentNode");
            return new CmdMoveNode(dstTreeModel, srcNode, dstParentNode, isMasterCommand, navigationObject);
        }

        protected CmdMoveNode(TreeModel treeModel, BaseNode nodeToBeMoved, BaseNode destinationParentNode,
            bool isMasterCommand, object navigationObject)
            : base(treeModel, isMasterCommand, navigationObject)
        {
            this.nodeToBeMoved = nodeToBeMoved;
            this.sourceParentNode = nodeToBeMoved.Parent;
            this.nodeIndex = sourceParentNode.GetIndex(nodeToBeMoved);
            this.destinationParentNode = destinationParentNode;
            if (treeModel.TreeModelDirector != null)
                treeModel.TreeModelDirector.CreateTreeModelUpdateCommand(this, destinationParentNode);
        }

        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        protected override void Execute()
        {
            sourceParentNode.Remove(nodeToBeMoved);
            destinationParentNode.Add(nodeToBeMoved);
            base.Execute();
        }

        protected override void UnExecute()
        {
            base.UnExecute();
            destinationParentNode.Remove(nodeToBeMoved);
            sourceParentNode.Insert(nodeIndex, nodeToBeMoved);
        }
    }
}
