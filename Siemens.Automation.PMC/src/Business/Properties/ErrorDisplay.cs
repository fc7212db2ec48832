using System;
using System.ComponentModel;
using System.Drawing.Design;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.TreeSelector;
using log4net;
using System.Xml.Serialization;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// Error display linked to one channel by name. The link is resolved lazily from channels
    /// first, then properties.
    /// </summary>
    [Serializable]
    [Localized("Text")]
    public class ErrorDisplay : Display
    {

        /// <summary>
        /// Similar to ChannelLink::Link, the backing value for ChannelErrors is not serialized. The name of the channel set as the value for ChannelErrors
        /// is stored in m_ChannelErrorsName, and is serialized instead. Refer to ChannelErrorsName.
        /// </summary>
        [NonSerialized]
        private ParameterSetItem m_ChannelErrors = null;

        /// <summary>
        /// The string backing property for ChannelErrors.
        /// </summary>
        private string m_ChannelErrorsName = "";

        /// <summary>
        /// Gets or sets the attribute DoNotCareOfCommunicationState.
        /// If this attribute is false, the cockpit display will switch off if the DeviceComm.CommunicationState is false/BadQuality.
        /// </summary>
        public bool DoNotCareOfCommunicationState { get; set; }

        #region ChannelErrors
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
        public ParameterSetItem ChannelErrors
        {
            get
            {
                // The cache wins. An empty name returns null, and an unknown name is logged and
                // retried on every read.
                if (m_ChannelErrors == null)
                {
                    if (string.IsNullOrEmpty(m_ChannelErrorsName))
                    {
                        return null;
                    }
                    else
                    {
                        if (ParameterSet.DictionaryChannels.ContainsKey(m_ChannelErrorsName))
                        {
                            m_ChannelErrors = ParameterSet.DictionaryChannels[m_ChannelErrorsName] as ParameterSetItem;
                        }
                        else if (ParameterSet.DictionaryProperties.ContainsKey(m_ChannelErrorsName))
                        {
                            m_ChannelErrors = ParameterSet.DictionaryProperties[m_ChannelErrorsName] as ParameterSetItem;
                        }
                        else
                        {
                            // The message text reuses the energy-flow wording, so logs from this
                            // class read as if they came from EnergyFlowDisplay.
                            s_Logger.ErrorFormat("EnergyFlowDisplay.m_ChannelDefaultPowerDirection: channel name {0} does not exist", m_ChannelErrorsName);
                        }
                    }
                }
                return m_ChannelErrors;
            }
            set
            {
                m_ChannelErrors = value;
                if (value == null)
                {
                    m_ChannelErrorsName = "";
                }
            }
        }
        #endregion

        #region ChannelErrorsName
        /// <summary>
        /// Gets or sets the name of the channel which should be used as ChannelErrors.
        /// This property is only needed for serialization.
        /// </summary>
        [XmlAttribute("ChannelErrors")]
        [Browsable(false)]
        public string ChannelErrorsName
        {

            // Saves the linked item's current name, or the loaded name if the link cannot be
            // resolved.
            get
            {
                if (ChannelErrors != null)
                {
                    return ChannelErrors.Name;
                }
                else
                {
                    return m_ChannelErrorsName;
                }
            }
            set
            {
                m_ChannelErrorsName = value;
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
            // The GUID doubles as the name, and a "_Text" resource is registered under it when a
            // factory exists.
            ErrorDisplay display = new ErrorDisplay { Visible = true, ID = Guid.NewGuid() };

            display.m_Name = display.ID.ToString();

            if ((display.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                display.ParameterSet.AddResource(display.m_Name + "_Text", "");
            }

            return display;
        }
        #endregion

        #region Overridden methods

        /// <summary>
        /// CreateControl function creates a new ErrorDisplayControl object and assigns it to the control property.
        /// </summary>
        public override Siemens.Automation.PMC.Controls.Cockpits.DisplayControl CreateControl(bool configurationMode)
        {
            return new ErrorDisplayControl(this, configurationMode);
        }
        #endregion
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
