using System;

using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    /// <summary>
    /// Tree of media and their units. Media go under the root, base units under a medium and
    /// sub units under their base unit. Folders may be placed above a medium.
    /// </summary>
    [Serializable()]
    public class MediumTree : TreeModel
    {
        public MediumTree(ConfigurableElement root) : base(root)
        {
            type = TreeTypeEnum.Medium;
        }

        /// <summary>
        /// Data of the tree's root node. Its name comes from resources in the project's culture and
        /// cannot be set. Cloning and updating it throw.
        /// </summary>
        [Serializable()]
        public class RootData : ConfigurableElement
        {
            private ResourceText typeName = new ResourceText("MediumTreeRootDataTypeName");

            public RootData(ProjectBase projectBase)
                : base("", "")
            {
                UpdateProjectRef(projectBase);
            }

            public override ConfigurableElement PMCClone()
            {
                throw new NotSupportedException();
            }

            public override void UpdateFrom(ConfigurableElement updateFrom)
            {
                throw new NotSupportedException("The method or operation is not supported for this class.");
            }

            public override string Name
            {
                get
                {
                    return typeName.GetText(ProjectFactory.Instance(null).ActualCultureInfo);
                }
                set
                {
                    throw new NotSupportedException();
                }
            }

            public override ResourceText TypeName
            {
                get
                {
                    return typeName;
                }
            }
        }

        public override bool IsAllowedAdd(BaseNode parent, BaseNode child)
        {
            if (!base.IsAllowedAdd(parent, child))
                return false;

            if (child.Data.GetType() == typeof(Folder)
                && !parent.IsOfTypeOrHasAncestorOfTypeIgnoreType(typeof(Medium), typeof(Folder)))
            {
                return true;
            }
            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(RootData), child, typeof(Medium), typeof(Folder)))
            {
                return true;
            }
            if (parent.Data is Medium && child.Data is Unit)
            {
                return true;
            }
            if (parent.Data is Unit && child.Data is Unit)
            {
                return true;
            }
            return false;
        }

        public override bool IsAllowedMove(BaseNode entity, BaseNode source, BaseNode destination)
        {
            if (!base.IsAllowedMove(entity, source, destination))
                return false;

            return IsAllowedAdd(destination, entity);
        }

        public override void OnLoad(ProjectBase prj)
        {
            Root.Data.UpdateProjectRef(prj);
        }
    }
}
