/*
 * A hardware tree that allows more parent and child pairs than its base class. IsAllowedAdd
 * accepts anything the base accepts and otherwise checks its own rules against the parent's
 * nearest ancestor that is not a Folder. IsAllowedMove needs the base to allow the move and this
 * class's add rules to allow the entity under the destination.
 */
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using System;
namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    [Serializable]
    public class SPConfigHardwareTree : HardwareTree
    {
        /// <summary>
        /// The root data is cast with as, so data that is not a ProjectBase gives the root node
        /// null data.
        /// </summary>
        public SPConfigHardwareTree(ConfigurableElement rootData)
            : base(new BaseNode(rootData as ProjectBase))
        {

        }

        public override bool IsAllowedAdd(BaseNode parent, BaseNode child)
        {
            if (base.IsAllowedAdd(parent, child))
            {
                return true;
            }

            // From here on parent is the nearest ancestor that is not a Folder, so folders between
            // the real parent and the child do not block the rules below.
            parent = (BaseNode)parent.GetFirstAncestorNotOfType(typeof(Folder));

            if ((parent.Data is Project) && (child.Data is Device))
            {
                return true;
            }
            else if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(MeasuringDevice), child, typeof(DeviceModule), typeof(Folder)))
            {
                return true;
            }
            else if ((parent.Data.GetType() == typeof(MeasuringDevice)) && (child.Data.GetType() == typeof(NetworkDeviceModule)))
            {
                return true;
            }
            else if ((object.ReferenceEquals(parent.GetFirstAncestorNotOfType(typeof(Folder)), this.LostAndFoundFolderNode)) &&
                (child.Data is DeviceModule))
            {
                return true;
            }

            return false;
        }

        public override bool IsAllowedMove(BaseNode entity, BaseNode source, BaseNode destination)
        {
            if (!base.IsAllowedMove(entity, source, destination))
            {
                return false;
            }

            // The move is checked as an add under the destination; the source plays no part in
            // this step.
            return IsAllowedAdd(destination, entity);
        }


    }
}
