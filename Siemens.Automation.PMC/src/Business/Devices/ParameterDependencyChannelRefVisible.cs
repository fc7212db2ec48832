/*
 * Shows or hides the parameter set item named by a channel reference, according to an If
 * expression. The item's name comes from formatting the channel ref's name with the owning
 * property's value, or is the plain name when the owning item is not a property. Evaluate returns
 * true only when the visibility actually changed.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using Business.Properties;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Utils;

    internal class ParameterDependencyChannelRefVisible
        : ParameterDependencyBase
    {
        /// <summary>
        /// Supplies the name pattern of the item whose visibility is set.
        /// </summary>
        private readonly ParameterDependencyChannelRef m_ChannelRef;

        internal ParameterDependencyIfExpression If { get; set; }

        private ParameterDependencyChannelRefVisible(ParameterDependencyChannelRef channelRef, XElement element)
            : base(channelRef.Item)
        {
            m_ChannelRef = channelRef;
            // Only the first If expression of the element is used.
            If = ParameterDependencyIfExpression.Create(channelRef.Item, element).First();
        }

        internal static ParameterDependencyChannelRefVisible Create(ParameterDependencyChannelRef channelRef, XElement element)
        {
            if (element != null)
            {
                return new ParameterDependencyChannelRefVisible(channelRef, element);
            }

            return null;
        }

        internal override bool Evaluate(IDeviceParameterDependenciesFacade device)
        {
            // The name is a pattern filled with the owning property's value, as in the channel ref.
            IProperty property = device.GetParameterSetItem(Item.Name) as IProperty;
            IParameterSetItem parameterSetItem = device.GetParameterSetItem(property != null ? m_ChannelRef.Name.FormatString(property.Value.ToString()) : m_ChannelRef.Name);

            bool visible = this.If.Evaluate(device);

            // Writing only on a change keeps the return value a reliable change flag.
            if (parameterSetItem.Visible != visible)
            {
                parameterSetItem.Visible = visible;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the names in the condition are reported, not the channel ref's own name.
        /// </summary>
        internal override IEnumerable<string> GetReferencedNames()
        {
            return this.If.GetReferencedNames();
        }
    }
}
