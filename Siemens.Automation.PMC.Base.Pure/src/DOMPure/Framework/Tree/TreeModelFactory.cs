using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework.Tree
{
    public class TreeStructureChangingEventArgs : EventArgs
    {
        public readonly BaseNode node;

        /// <summary>
        /// changeType is always Add; the constructor never sets it.
        /// </summary>
        public readonly TreeStructureChangeTypeEnum changeType = TreeStructureChangeTypeEnum.Add;

        int index;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="node">Node that is added or deleted</param>
        /// <param name="index">Structural index of this node, or -1 if add or remove is still pending</param>
        public TreeStructureChangingEventArgs(BaseNode node, int index)
        {
            // A null node is rejected, while index is not checked; per its own docs, -1 means the
            // add or remove is still pending.
            if (node == null)
                throw new ArgumentNullException("node");

            this.node = node;
            this.index = index;
        }

        /// <summary>
        /// Structural index of this node
        /// </summary>
        public int Index
        {
            get { return index; }
            set { index = value; }
        }
    }

    public class TreeModelFactory
    {
        /// <summary>
        /// Creates a new TreeModel for a given root
        /// </summary>
        public static TreeModel CreateTreeModel(
            TreeTypeEnum treeType,
            ProductTypeEnum productType,
            ProjectTypeEnum projectType,
            ConfigurableElement root)
        {

            TreeModel treeModel = null;
            // Returns null for any tree type or product/project combination not handled here.
            // Callers must check for null.
            switch (treeType)
            {
                case TreeTypeEnum.EDT:
                    treeModel = new EDTTree(root);
                    break;
                case TreeTypeEnum.HW:
                    treeModel = new NormalHardwareTree(root);
                    break;
                default:
                    break;
            }
            return treeModel;
        }
    }
}
