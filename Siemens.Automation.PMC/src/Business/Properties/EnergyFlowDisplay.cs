using System;
using Siemens.Automation.PMC.Controls;
using System.ComponentModel;
using System.Drawing.Design;
using Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus;
using Siemens.Automation.PMC.Controls.TreeSelector;
using log4net;
using System.Xml.Serialization;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// Energy-flow display linked to four channels by name. Each link is resolved lazily from the
    /// channel dictionary first and then from the properties dictionary.
    /// </summary>
    [Serializable]
    [Localized("Text" )]
    public class EnergyFlowDisplay : Display
    {
        #region Private Fields
        /// <summary>
        /// Similar to ChannelLink::Link, the backing value for ChannelDefaultPowerDirection is not serialized. The name of the channel set as the value for ChannelDefaultPowerDirection
        /// is stored in m_ChannelDefaultPowerDirectionName, and is serialized instead. Refer to ChannelDefaultPowerDirectionName.
        /// </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelDefaultPowerDirection = null;

        /// <summary>
        /// Similar to ChannelLink::Link, the backing value for ChannelActualPowerDirection is not serialized. The name of the channel set as the value for ChannelActualPowerDirection
        /// is stored in m_ChannelActualPowerDirectionName, and is serialized instead. Refer to ChannelActualPowerDirectionName.
        /// </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelActualPowerDirection = null;

        /// <summary>
        /// Similar to ChannelLink::Link, the backing value for ChannelDasAvailable is not serialized. The name of the channel set as the value for ChannelDasAvailable
        /// is stored in m_ChannelDasAvailableName, and is serialized instead. Refer to ChannelDasAvailableName.
        /// </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelDasAvailable = null;

        /// <summary>
        /// Similar to ChannelLink::Link, the backing value for ChannelDasStatus is not serialized. The name of the channel set as the value for ChannelDasStatus
        /// is stored in m_ChannelDasStatusName, and is serialized instead. Refer to ChannelDasStatusName.
        /// </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelDasStatus = null;

        /// <summary>
        /// The string backing property for ChannelDefaultPowerDirection.
        /// </summary>
        private string m_ChannelDefaultPowerDirectionName = "";

        /// <summary>
        /// The string backing property for ChannelActualPowerDirection.
        /// </summary>
        private string m_ChannelActualPowerDirectionName = "";

        /// <summary>
        /// The string backing property for ChannelDasAvailable.
        /// </summary>
        private string m_ChannelDasAvailableName = "";

        /// <summary>
        /// The string backing property for ChannelDasStatus.
        /// </summary>
        private string m_ChannelDasStatusName = "";

        #endregion

        #region DoNotCareOfCommunicationState
        /// <summary>
        /// Gets or sets the attribute DoNotCareOfCommunicationState.
        /// If this attribute is false, the cockpit display will switch off if the DeviceComm.CommunicationState is false/BadQuality.
        /// </summary>
        public bool DoNotCareOfCommunicationState { get; set; }
        #endregion

        #region ChannelDefaultPowerDirection
        /// <summary>
        /// Gets or sets the channel link.</br>
        /// A channel can be selected by right-click on ‘(browse)’ in the property grid.</br>
        /// Select an item by clicking on the name in the selector form.
        /// </summary>
        [XmlIgnore] //See SetParameters
        [Category("Cockpit"), TypeConverter(typeof(NameTypeConverter))]
        [System.ComponentModel.Editor(typeof(Siemens.Automation.PMC.Controls.TreeSelector.NameEditor), typeof(UITypeEditor))]
        [Item(typeof(Channel))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelDefaultPowerDirection
        {
            // Resolution order is cached item, then empty name (null), then DictionaryChannels,
            // then DictionaryProperties. A name found in both dictionaries resolves to the
            // channel.
            get
            {
                if (m_ChannelDefaultPowerDirection == null)
                {
                    if (string.IsNullOrEmpty(m_ChannelDefaultPowerDirectionName))
                    {
                        return null;
                    }
                    else
                    {
                        if (ParameterSet.DictionaryChannels.ContainsKey(m_ChannelDefaultPowerDirectionName))
                        {
                            m_ChannelDefaultPowerDirection = ParameterSet.DictionaryChannels[m_ChannelDefaultPowerDirectionName] as ParameterSetItem;
                        }
                        else if (ParameterSet.DictionaryProperties.ContainsKey(m_ChannelDefaultPowerDirectionName))
                        {
                            m_ChannelDefaultPowerDirection = ParameterSet.DictionaryProperties[m_ChannelDefaultPowerDirectionName] as ParameterSetItem;
                        }
                        else
                        {
                            // A missing name is logged on every read, because the cache stays null
                            // and the lookup is retried each time.
                            s_Logger.ErrorFormat("EnergyFlowDisplay.m_ChannelDefaultPowerDirection: channel name {0} does not exist",m_ChannelDefaultPowerDirectionName);
                        }
                    }
                }
                return m_ChannelDefaultPowerDirection;
            }
            set
            {
                // The name field is not updated for a non-null item. ChannelDefaultPowerDirectionName
                // takes the name from the item while the item is set, and null clears the stored
                // name.
                m_ChannelDefaultPowerDirection = value;
                if (value == null)
                {
                    m_ChannelDefaultPowerDirectionName = "";
                }
            }
        }
        #endregion

        #region ChannelActualPowerDirection
        /// <summary>
        /// Gets or sets the channel link.</br>
        /// A channel can be selected by right-click on ‘(browse)’ in the property grid.</br>
        /// Select an item by clicking on the name in the selector form.
        /// </summary>
        [XmlIgnore] //See SetParameters
        [Category("Cockpit"), TypeConverter(typeof(NameTypeConverter))]
        [System.ComponentModel.Editor(typeof(Siemens.Automation.PMC.Controls.TreeSelector.NameEditor), typeof(UITypeEditor))]
        [Item(typeof(Channel))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelActualPowerDirection
        {
            get
            {
                // Same resolution order as ChannelDefaultPowerDirection, but an unknown name
                // silently yields null with no log entry.
                if (m_ChannelActualPowerDirection == null)
                {
                    if (string.IsNullOrEmpty(m_ChannelActualPowerDirectionName))
                    {
                        return null;
                    }
                    else
                    {
                        if (ParameterSet.DictionaryChannels.ContainsKey(m_ChannelActualPowerDirectionName))
                        {
                            m_ChannelActualPowerDirection = ParameterSet.DictionaryChannels[m_ChannelActualPowerDirectionName] as ParameterSetItem;
                        }
                        else if (ParameterSet.DictionaryProperties.ContainsKey(m_ChannelActualPowerDirectionName))
                        {
                            m_ChannelActualPowerDirection = ParameterSet.DictionaryProperties[m_ChannelActualPowerDirectionName] as ParameterSetItem;
                        }
                    }
                }
                return m_ChannelActualPowerDirection;
            }
            set
            {
                m_ChannelActualPowerDirection = value;
                if (value == null)
                {
                    m_ChannelActualPowerDirectionName = "";
                }
            }
        }
        #endregion

        #region ChannelDasAvailable
        /// <summary>
        /// Gets or sets the channel link.</br>
        /// A channel can be selected by right-click on ‘(browse)’ in the property grid.</br>
        /// Select an item by clicking on the name in the selector form.
        /// </summary>
        [XmlIgnore] //See SetParameters
        [Category("Cockpit"), TypeConverter(typeof(NameTypeConverter))]
        [System.ComponentModel.Editor(typeof(Siemens.Automation.PMC.Controls.TreeSelector.NameEditor), typeof(UITypeEditor))]
        [Item(typeof(Channel))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelDasAvailable
        {
            get
            {
                // Channels are checked before properties. An unknown name gives null and is looked
                // up again on the next read.
                if (m_ChannelDasAvailable == null)
                {
                    if (string.IsNullOrEmpty(m_ChannelDasAvailableName))
                    {
                        return null;
                    }
                    else
                    {
                        if (ParameterSet.DictionaryChannels.ContainsKey(m_ChannelDasAvailableName))
                        {
                            m_ChannelDasAvailable = ParameterSet.DictionaryChannels[m_ChannelDasAvailableName] as ParameterSetItem;
                        }
                        else if (ParameterSet.DictionaryProperties.ContainsKey(m_ChannelDasAvailableName))
                        {
                            m_ChannelDasAvailable = ParameterSet.DictionaryProperties[m_ChannelDasAvailableName] as ParameterSetItem;
                        }
                    }
                }
                return m_ChannelDasAvailable;
            }
            set
            {
                m_ChannelDasAvailable = value;
                if (value == null)
                {
                    m_ChannelDasAvailableName = "";
                }
            }
        }
        #endregion

        #region ChannelDasStatus
        /// <summary>
        /// Gets or sets the channel link.</br>
        /// A channel can be selected by right-click on ‘(browse)’ in the property grid.</br>
        /// Select an item by clicking on the name in the selector form.
        /// </summary>
        [XmlIgnore] //See SetParameters
        [Category("Cockpit"), TypeConverter(typeof(NameTypeConverter))]
        [System.ComponentModel.Editor(typeof(Siemens.Automation.PMC.Controls.TreeSelector.NameEditor), typeof(UITypeEditor))]
        [Item(typeof(Channel))]
        [Tree("Channel", "HardwareChannel")]
        public ParameterSetItem ChannelDasStatus
        {
            get
            {
                // Cached item first, then the channel dictionary, then the property dictionary.
                // Unresolved names return null with no log entry.
                if (m_ChannelDasStatus == null)
                {
                    if (string.IsNullOrEmpty(m_ChannelDasStatusName))
                    {
                        return null;
                    }
                    else
                    {
                        if (ParameterSet.DictionaryChannels.ContainsKey(m_ChannelDasStatusName))
                        {
                            m_ChannelDasStatus = ParameterSet.DictionaryChannels[m_ChannelDasStatusName] as ParameterSetItem;
                        }
                        else if (ParameterSet.DictionaryProperties.ContainsKey(m_ChannelDasStatusName))
                        {
                            m_ChannelDasStatus = ParameterSet.DictionaryProperties[m_ChannelDasStatusName] as ParameterSetItem;
                        }
                    }
                }
                return m_ChannelDasStatus;
            }
            set
            {
                m_ChannelDasStatus = value;
                if (value == null)
                {
                    m_ChannelDasStatusName = "";
                }
            }
        }
        #endregion

        #region ChannelDefaultPowerDirectionName, ChannelActualPowerDirectionName, ChannelDasAvailableName, ChannelDasStatusName
        /// <summary>
        /// Gets or sets the name of the channel which should be used as ChannelDefaultPowerDirection.
        /// This property is only needed for serialization.
        /// </summary>
        [XmlAttribute("ChannelDefaultPowerDirection")]
        [Browsable(false)]
        public string ChannelDefaultPowerDirectionName
        {

            // Serialized under the attribute name of the item property. A resolved link writes the
            // linked item's current name, and an unresolved one writes the name from load time
            // back unchanged.
            get
            {
                if (ChannelDefaultPowerDirection != null)
                {
                    return ChannelDefaultPowerDirection.Name;
                }
                else
                {
                    return m_ChannelDefaultPowerDirectionName;
                }
            }
            // Used on deserialization. The stored name is resolved only on the first read of the
            // item property.
            set
            {
                m_ChannelDefaultPowerDirectionName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the channel which should be used as ChannelActualPowerDirection.
        /// This property is only needed for serialization.
        /// </summary>
        [XmlAttribute("ChannelActualPowerDirection")]
        [Browsable(false)]
        public string ChannelActualPowerDirectionName
        {

            // Prefers the resolved item's name so renames are saved. Falls back to the stored name
            // when resolution fails.
            get
            {
                if (ChannelActualPowerDirection != null)
                {
                    return ChannelActualPowerDirection.Name;
                }
                else
                {
                    return m_ChannelActualPowerDirectionName;
                }
            }
            set
            {
                m_ChannelActualPowerDirectionName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the channel which should be used as ChannelDasAvailable.
        /// This property is only needed for serialization.
        /// </summary>
        [XmlAttribute("ChannelDasAvailable")]
        [Browsable(false)]
        public string ChannelDasAvailableName
        {

            // The live item's name is used when it resolves, and otherwise the persisted name is
            // kept.
            get
            {
                if (ChannelDasAvailable != null)
                {
                    return ChannelDasAvailable.Name;
                }
                else
                {
                    return m_ChannelDasAvailableName;
                }
            }
            set
            {
                m_ChannelDasAvailableName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the channel which should be used as ChannelDasStatus.
        /// This property is only needed for serialization.
        /// </summary>
        [XmlAttribute("ChannelDasStatus")]
        [Browsable(false)]
        public string ChannelDasStatusName
        {
            // Reading this resolves ChannelDasStatus as a side effect, which needs ParameterSet
            // whenever a name is stored.
            get
            {
                if (ChannelDasStatus != null)
                {
                    return ChannelDasStatus.Name;
                }
                else
                {
                    return m_ChannelDasStatusName;
                }
            }
            set
            {
                m_ChannelDasStatusName = value;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Create new Siemens.Automation.PMC.Architecture.Display.
        /// </summary>
        /// <returns>A Siemens.Automation.PMC.Architecture.Display.</returns>
        public static Item NewItem()
        {
            // Created visible. The GUID also serves as the name, so resource keys are unique.
            EnergyFlowDisplay display = new EnergyFlowDisplay { Visible = true, ID = Guid.NewGuid() };

            display.m_Name = display.ID.ToString();

            // Only a "_Text" resource is added, matching the single localized "Text" attribute of
            // this class.
            if ((display.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                display.ParameterSet.AddResource(display.m_Name + "_Text", "");
            }

            return display;
        }
        #endregion

        #region Overridden methods

        /// <summary>
        /// CreateControl function creates a new EnergyFlowDisplayControl object and assigns it to the control property.
        /// </summary>
        public override Siemens.Automation.PMC.Controls.Cockpits.DisplayControl CreateControl(bool configurationMode)
        {
            // A new control is built on every call. Nothing is cached on this item.
            return new EnergyFlowDisplayControl(this, configurationMode);
        }
        #endregion
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
