/*
 * Ties a property's minimum and maximum to the limits of a channel, where another property holds
 * the channel number. The constructor reads the channel-source name, default-limit mode and extra
 * trigger names from the XML element. It resolves the channel-source name through the item's name
 * regex. Evaluate looks up the source property and fetches the channel it points to, then copies
 * that channel descriptor's limits onto the item's property. It optionally moves the default to
 * one limit and writes the value back within the new bounds. GetReferencedNames lists the names
 * whose changes should rerun this rule.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Utils;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;

    internal class ParameterDependencyMinMaxValue
    {
        private readonly ParameterDependencyItem m_Item;

        internal string ChannelSourceId { get; set; }

        internal string DefaultLimit { get; set; }

        internal IEnumerable<string> AdditionalTriggeringPropertyNames { get; set; }

        private ParameterDependencyMinMaxValue(ParameterDependencyItem item, XElement element)
        {
            m_Item = item;

            ChannelSourceId = element.GetAttributeValue("channelSourceId", "");
            DefaultLimit = element.GetAttributeValue("defaultLimit", "");

            if (ChannelSourceId.IsNotNullOrEmpty())
            {
                // The attribute is used as a regex replacement string applied to the item's own
                // name, so groups captured by NamePattern can be substituted. For example, pattern
                // "Ch(\d+)_Max" on name "Ch3_Max" with "Ch$1_Src" gives "Ch3_Src". If the pattern
                // does not match, Replace returns the item's name unchanged.
                ChannelSourceId = new Regex(m_Item.NamePattern).Replace(m_Item.Name, ChannelSourceId);
            }

            // Names are separated by "||". When the attribute is absent, the split yields a single
            // empty string rather than an empty sequence.
            AdditionalTriggeringPropertyNames = element.GetAttributeValue("additionalTriggeringProperties", "").Split(new[] { "||" },
                                                                                                                      System.StringSplitOptions.None);
        }

        /// <summary>
        /// Returns null when there is no element, so callers must check before calling Evaluate or
        /// GetReferencedNames.
        /// </summary>
        internal static ParameterDependencyMinMaxValue Create(ParameterDependencyItem item, XElement element)
        {
            if (element != null)
            {
                return new ParameterDependencyMinMaxValue(item, element);
            }

            return null;
        }

        internal void Evaluate(IDeviceParameterDependenciesFacade device)
        {
            IProperty channelSourceIdProp = device.GetParameterSetItem(ChannelSourceId) as IProperty;
            // The source property's value is taken as the channel number. When no channel is
            // found, the property is left as it is.
            IChannel channel = device.GetChannel(channelSourceIdProp.Value.ToInt());

            if (channel != null)
            {
                IProperty prop = device.GetParameterSetItem(m_Item.Name) as IProperty;

                //follow channel min max
                IChannelDescriptor chDescriptor = device.GetChannelDescriptor(channel);
                prop.MinValue = chDescriptor.MinLimit;
                prop.MaxValue = chDescriptor.MaxLimit;

                // With "MAX", the default becomes the channel maximum and the minimum is raised by
                // one, e.g. limits 0..100 become 1..100 with default 100. "MIN" mirrors this:
                // 0..99 with default 0. Any other text keeps the copied limits.
                if (DefaultLimit.IsNotNullOrEmpty())
                {
                    if (DefaultLimit == "MAX")
                    {
                        prop.Default = chDescriptor.MaxLimit.ToString();
                        prop.MinValue += 1;
                    }
                    else if (DefaultLimit == "MIN")
                    {
                        prop.Default = chDescriptor.MinLimit.ToString();
                        prop.MaxValue -= 1;
                    }
                }

                // The current value goes through GetValueInRange with the final bounds. It is
                // written through the owning dependency set rather than assigned to the property
                // directly.
                m_Item.ParameterDependencies.SetValue(device, prop, prop.Value.ToFloat().GetValueInRange(prop.MinValue, prop.MaxValue));
            }
        }

        internal IEnumerable<string> GetReferencedNames()
        {
            // ChannelSourceId comes first, followed by each additional trigger name. The iterator
            // runs lazily, each time it is enumerated.
            yield return ChannelSourceId;
            if (AdditionalTriggeringPropertyNames.Any())
            {
                foreach (var item in AdditionalTriggeringPropertyNames)
                {
                    yield return item;
                }
            }
        }
    }
}
