/*
 * Describes a cockpit display that links to two parameter-set items, a breaker health indicator
 * and a breaker remaining lifetime. Only their names are written as XML attributes. The live item
 * references are not serialized and are looked up in the parameter set's channel and property
 * dictionaries when first read. Each name property reads through the resolved item, so whatever
 * item is current is what gets saved. NewItem builds a configured instance, and CreateControl
 * hands the display to its control.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus;
using Siemens.Automation.PMC.Controls.TreeSelector;

namespace Siemens.Automation.PMC.Business.Properties
{
    using log4net;

    [Serializable, Localized(new[] { "Text" })]
    public class ConditionMonitoringDisplay : Display
    {
        // These names are what gets serialized; the resolved items are rebuilt from them by name.
        private string m_channelBreakerHealthIndicatorName = "";
        private string m_channelBreakerRemainingLifeTimeName = "";

        // Cached resolved item; null means not yet resolved, not found, or cleared through the
        // setter.
        [NonSerialized]
        private ParameterSetItem m_channelBreakerHealthIndicator;
        [XmlIgnore, Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter)), Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(Channel)), Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelBreakerHealthIndicator
        {
            get
            {
                // Resolution is lazy and cached. Channels are searched before properties, and a
                // name found in neither gives null and is tried again on the next read.
                if (m_channelBreakerHealthIndicator == null)
                {
                    if (string.IsNullOrEmpty(m_channelBreakerHealthIndicatorName))
                    {
                        return null;
                    }
                    // A name present in both dictionaries resolves to the channel. An entry that
                    // is not a ParameterSetItem becomes null through the cast, so the cache stays
                    // empty and the lookup repeats on every read.
                    if (this.ParameterSet.DictionaryChannels.ContainsKey(m_channelBreakerHealthIndicatorName))
                    {
                        m_channelBreakerHealthIndicator = this.ParameterSet.DictionaryChannels[m_channelBreakerHealthIndicatorName] as ParameterSetItem;
                    }
                    else if (this.ParameterSet.DictionaryProperties.ContainsKey(m_channelBreakerHealthIndicatorName))
                    {
                          m_channelBreakerHealthIndicator = (this.ParameterSet.DictionaryProperties[ m_channelBreakerHealthIndicatorName] as ParameterSetItem);
                    }
                }

                return m_channelBreakerHealthIndicator;
            }

            // Assigning an item leaves the stored name untouched, because the name property reads
            // the item's own Name. Assigning null also blanks the name; otherwise the next read
            // would resolve the old name again and undo the clearing.
            set
            {
                m_channelBreakerHealthIndicator = value;
                if (value == null)
                    m_channelBreakerHealthIndicatorName = "";
            }
        }

        [NonSerialized]
        private ParameterSetItem m_channelBreakerRemainingLifeTime;
        [XmlIgnore, Category("Cockpit")]
        [TypeConverter(typeof(NameTypeConverter)), Editor(typeof(NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Item(typeof(Channel)), Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelBreakerRemainingLifeTime
        {
            // Same lazy lookup as the health indicator: channels first, then properties, retried
            // while unresolved.
            get
            {
                if (m_channelBreakerRemainingLifeTime == null)
                {
                    if (string.IsNullOrEmpty(m_channelBreakerRemainingLifeTimeName))
                    {
                        return null;
                    }
                    if (this.ParameterSet.DictionaryChannels.ContainsKey(m_channelBreakerRemainingLifeTimeName))
                    {
                        m_channelBreakerRemainingLifeTime = this.ParameterSet.DictionaryChannels[m_channelBreakerRemainingLifeTimeName] as ParameterSetItem;
                    }
                    else if (this.ParameterSet.DictionaryProperties.ContainsKey(m_channelBreakerRemainingLifeTimeName))
                    {
                        m_channelBreakerRemainingLifeTime = (this.ParameterSet.DictionaryProperties[m_channelBreakerRemainingLifeTimeName] as ParameterSetItem);
                    }

                }

                return m_channelBreakerRemainingLifeTime;
            }

            // Clearing blanks the stored name for the same reason as in the health indicator
            // setter.
            set
            {
                m_channelBreakerRemainingLifeTime = value;
                if (value == null)
                    m_channelBreakerRemainingLifeTimeName = "";
            }
        }

        // Prefers the name of the resolved item so a newly chosen item is saved, falling back to
        // the stored name when it cannot be resolved.
        [XmlAttribute("ChannelBreakerHealthIndicator")]
        [Browsable(false)]
        public string ChannelBreakerHealthIndicatorName 
        {
            get
            {
                // Reading this property runs the lazy lookup, so a save also fills the cached
                // item.
                if (this.ChannelBreakerHealthIndicator != null)
                    return this.ChannelBreakerHealthIndicator.Name;
                else
                    return m_channelBreakerHealthIndicatorName;
            }
            // The stored name only takes effect while no item is cached. Once an item has been
            // resolved or assigned, the getter returns that item's Name and ignores what was set
            // here.
            set { m_channelBreakerHealthIndicatorName = value; }
        }

        // The attribute spelling is the key in saved files; changing it would stop existing
        // configurations from loading this value.
        [XmlAttribute("ChannelBreakerRemaningLifetime")]
        [Browsable(false)]
        public string ChannelBreakerRemainingLifetimeName
        {
            get
            {
                if (this.ChannelBreakerRemainingLifeTime != null)
                    return this.ChannelBreakerRemainingLifeTime.Name;
                else
                    return m_channelBreakerRemainingLifeTimeName;
            }
            set { m_channelBreakerRemainingLifeTimeName = value; }
        }

        // Serialized with the display; nothing in this class reads it.
        public bool DoNotCareOfCommunicationState { get; set; }

        // The name is the new GUID as text, so the text resource key is unique; without a factory
        // no resource is added.
        public static Item NewItem()
        {
            // The new display starts visible with a fresh identifier, and its name is that
            // identifier's text.
            var item = new ConditionMonitoringDisplay { Visible = true, ID = Guid.NewGuid() };
            item.m_Name = item.ID.ToString();

            // The factory result is stored on the item even when it is null, so an item made
            // without a factory carries a null ParameterSet. Resolving a saved item name then
            // depends on a parameter set being assigned later.
            if ((item.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                item.ParameterSet.AddResource(item.m_Name + "_Text", "");
            }
            return item;
        }

        // The configuration-mode flag goes to the control unchanged, and each call builds a new
        // control for this display.
        public override DisplayControl CreateControl(bool configurationMode)
        {
            return new ConditionMonitoringDisplayControl(this, configurationMode);
        }
    }
}
