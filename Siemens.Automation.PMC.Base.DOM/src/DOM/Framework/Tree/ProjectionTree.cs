/*
 * A tree whose nodes mirror the structure of another TreeModel, with each node holding a
 * projection element derived from the matching source node's data. The root is built first through
 * the constructor chain, and then InitializeFromTreeModel walks the source tree depth-first and
 * adds a projection node for every source child.
 */
using System;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    [Serializable]
    public class ProjectionTree : TreeModel
    {
        /// <summary>
        /// The chain runs to the BaseNode constructor, which sets the tree type, before this body
        /// copies the children; the root data is wrapped directly in a ProjectionElement instead of
        /// going through the factory.
        /// </summary>
        public ProjectionTree(TreeModel treeModel)
            : this(new ProjectionElement(treeModel.Root.Data))
        {
            this.InitializeFromTreeModel(treeModel);
        }

        public ProjectionTree(ConfigurableElement rootData) :
            this(new BaseNode(rootData))
        {
            
        }

        public ProjectionTree(BaseNode rootNode) : base(rootNode)
        {
            this.type = Datatypes.Enums.Tree.TreeTypeEnum.Projection;
        }

        /// <summary>
        /// This override does nothing, so no node events are deregistered for this tree.
        /// </summary>
        protected override void DeregisterFromNodeEvents(BaseNode node)
        {
        }

        /// <summary>
        /// Constructs the local collection which will be shown in the
        /// ProjectionTree-View, based on a <see cref="TreeModel"/>.
        /// </summary>
        /// <param name="treeModel"></param>
        protected void InitializeFromTreeModel(TreeModel treeModel)
        {
            //Validation of the members
            if (treeModel == null)
                throw new ArgumentNullException("treeModel");
            if (treeModel.Root == null)
                throw new ArgumentNullException("treeModel.Root");
            if (treeModel.Root.Data == null)
                throw new ArgumentNullException("treeModel.Root.Data");
            // The projection root must already exist, because the copy attaches the source's
            // children to it.
            if (this.Root == null)
                throw new InvalidOperationException("A non-null root of the TreeModel is expected");
            //If everything is alright
            this.ConstructProjectionNodeFromBaseNode(this.Root, treeModel.Root);
        }

        /// <summary>
        /// Constructs the projection node (ChildBaseNode) from the configuration node (ParentNode) and adds
        /// it to the Nodes-Collection of baseNode.
        /// </summary>
        /// <param name="projectionParentNode"></param>
        /// <param name="baseNode"></param>
        protected void ConstructProjectionNodeFromBaseNode(BaseNode projectionParentNode, BaseNode baseNode)
        {
            //Validation
            if (projectionParentNode == null)
                throw new ArgumentNullException("projectionParentNode");
            if (baseNode == null)
                throw new ArgumentNullException("baseNode");

            BaseNode childBaseNode;
            // Each new node is attached before its subtree is built. For example, a source root
            // with children A (which has child A1) and B gives A', then A1' under A', then B'. If
            // a child has no data, the exception stops the copy and leaves the nodes built so far
            // in place.
            foreach (BaseNode childNode in baseNode.Children)
            {
                if (childNode.Data == null)
                    throw new NullReferenceException("One of the childnodes of childBaseNode doesn't have Data");

                childBaseNode = new BaseNode(ProjectionElementFactory.CreateProjectionElement(childNode.Data));
                projectionParentNode.Add(childBaseNode);
                this.ConstructProjectionNodeFromBaseNode(childBaseNode, childNode);
            }
        }

        /// <summary>
        /// Loading a project has no effect on this tree.
        /// </summary>
        public override void OnLoad(Siemens.Automation.PMC.Base.DOM.Common.Entities.ProjectBase prj)
        {
        }

    }
}
