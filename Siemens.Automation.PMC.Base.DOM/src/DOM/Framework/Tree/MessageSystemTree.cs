/*
 * Tree model for message categories. The second constructor fills the root with every configured
 * category. Adding is allowed only where the base model allows it and the parent-child pair is
 * MessageCategories over MessageCategory, with typeof(Folder) passed as the ignored type. A move
 * must satisfy the same add rule at the destination, and only ship message categories may be
 * removed.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework.Messages;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    [Serializable]
    public class MessageSystemTree : TreeModel
    {
        public MessageSystemTree(ConfigurableElement rootData)
            : base(rootData)
        {
            this.type = TreeTypeEnum.MessageSystemTree;
        }

        public MessageSystemTree(ConfigurableElement root, MessageCategories messageCategories)
            : this(root)
        {
            foreach(MessageCategory messageCategory in messageCategories.ConfiguredMessageCategories.Values)
            {
                this.Root.Add(messageCategory);
            }
        }
        public override bool IsAllowedAdd(BaseNode parent, BaseNode child)
        {
            if (!base.IsAllowedAdd(parent, child))
            {
                return false;
            }
            // Any pairing that this check does not accept is refused.
            if (BaseNode.IsTypeOverTypeIgnoreType(parent, typeof(MessageCategories), child, typeof(MessageCategory), typeof(Folder)))
            {
                return true;
            }
            return false;
        }

        public override bool IsAllowedMove(BaseNode nodeToBeMoved, BaseNode sourceNode, BaseNode destinationNode)
        {
            if ( !base.IsAllowedMove(nodeToBeMoved, sourceNode, destinationNode) ) 
            {
                return false; 
            }
            return IsAllowedAdd(destinationNode, nodeToBeMoved);
        }

        public override bool IsAllowedRemove(BaseNode nodeToBeRemoved, out ConfigurableElement usedByElement)
        {
            if (!base.IsAllowedRemove(nodeToBeRemoved, out usedByElement))
            {
                return false;
            }
            MessageCategory messageCategory = nodeToBeRemoved.Data as MessageCategory;
            // Non-category nodes and categories of any other type are refused, even when the base
            // model allows removing them.
            if (messageCategory != null && messageCategory.Type == MessageCategoryTypeEnum.ShipMessageCategory)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does nothing, not even the base OnLoad.
        /// </summary>
        public override void OnLoad(ProjectBase prj)
        {
        }
    }
}
