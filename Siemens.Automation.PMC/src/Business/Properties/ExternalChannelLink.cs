#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;

using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.TreeSelector;
using Siemens.Automation.PMC.Utils;

#endregion

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// A link between a channel and another channel
    /// </summary>
    [Serializable]
    public class ExternalChannelLink : Channel, IExternalLink
    {
        #region Fields

        private string m_ExternalChannelName = "";
        /// <summary>
        /// Picks the parameter set that ExternalChannelName is resolved against; only VSN32 is
        /// handled, any other value makes resolution throw.
        /// </summary>
        private SupportedExternalParameterSetDeviceType m_ExternalParamterSetDeviceType;

        /// <summary>
        /// Only the name is serialized; the resolved channel is rebuilt lazily from
        /// ExternalChannelName after loading, so it must stay out of the serialized state.
        /// </summary>
        [NonSerialized]
        private Channel m_ExternalChannel;

        #endregion

        #region Public Properties

        /// <summary>
        /// Type of SampleDevice used by the ExternalChannel.
        /// </summary>
        [XmlIgnore, Category("ExternalLink"), DisplayName("SourceDeviceType")]
        public SupportedExternalParameterSetDeviceType ExternalParameterSetDeviceType
        {
            get { return m_ExternalParamterSetDeviceType; }
            set { m_ExternalParamterSetDeviceType = value; }
        }

        #endregion

        #region IExternalLink Members

        /// <summary>
        /// Maps the source device type to the parameter set holding the external channels. Any type
        /// other than VSN32 throws, so every getter that resolves ExternalChannel throws too while
        /// a name is set.
        /// </summary>
        ParameterSet IExternalLink.ParameterSet
        {
            get
            {
                switch (ExternalParameterSetDeviceType)
                {
                    case SupportedExternalParameterSetDeviceType.BDS:
                        return BDSDevice.ParameterSet;
                    default:
                        throw new Exception("Unknown device type");
                }
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Reference to the channel measuring the value, this channel is pointing to
        /// </summary>
        [XmlIgnore, Category("ExternalLink"), DisplayName("SourceChannel"), TypeConverter(typeof(NameTypeConverter))]
        [Editor(typeof(NameEditor), typeof(UITypeEditor))]
        [Item(typeof(Channel), typeof(ChannelLink))]
        [Tree(new[] { "Channel", "HardwareChannel" })]
        public Channel ExternalChannel
        {
            get
            {
                // Resolves lazily and caches the result. If the name is not in the dictionary the
                // field stays null, and the lookup runs again on every get until the channel
                // appears.
                if (m_ExternalChannel == null && m_ExternalChannelName.IsNotNullOrEmpty())
                {
                    ParameterSet parameterSet = ((IExternalLink)this).ParameterSet;

                    if (parameterSet.DictionaryChannels.ContainsKey(m_ExternalChannelName))
                        m_ExternalChannel = parameterSet.DictionaryChannels[m_ExternalChannelName] as Channel;
                }

                return m_ExternalChannel;
            }
            set
            {
                // The field is set before the name, so the ExternalChannelName setter sees the new
                // channel; a null value clears the name to "".
                m_ExternalChannel = value;
                ExternalChannelName = value != null ? m_ExternalChannel.Name : "";
            }
        }

        /// <summary>
        /// Name for the reference to the ExternalChannel
        /// </summary>
        [XmlAttribute("Channel"), Browsable(false)]
        public string ExternalChannelName
        {
            get { return m_ExternalChannelName; }
            set
            {
                // Setting the name does not clear a cached m_ExternalChannel, so an already
                // resolved channel keeps being used until ExternalChannel is assigned.
                m_ExternalChannelName = value;

                // Rebuilds this link's own Name as its current folder path plus the last segment
                // of the target name plus "_Link". For example, with Name "A/B/old" and target
                // "X/Y/Volt", Name becomes "A/B/Volt_Link"; with Name "old" (no '/'), it becomes
                // "Volt_Link".
                var myNameSplitted = m_ExternalChannelName.Split('/').Last();
                var toAppend = "";
                // Name.Split('/').Length > 1 means there is at least one folder segment to keep;
                // the last segment is dropped and the rest are joined with '/' again.
                if ((Name != null) && (Name.Split('/').Length > 1))
                    toAppend = Enumerable.Aggregate(Name.Split('/').Take(Name.Split('/').Length - 1),
                                                    (x, y) => x + "/" + y) + "/";

                // An empty target name still produces "_Link" (with the path prefix), so Name is
                // never left empty by this setter.
                Name = toAppend + myNameSplitted + "_Link";
            }
        }

        /// <summary>
        /// Gets or sets the Modbus Address to use.
        /// </summary>
        [Category("ExternalLink"), DisplayName("UseModbusAddressOf"), XmlAttribute("UseModbusAddressOf")]
        public ModbusAddressSource ModbusAddressToUse { get; set; }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        [XmlIgnore, ReadOnly(true)]
        public override string Description
        {
            get
            {
                // Unresolved links describe themselves through their own parameter set; resolved
                // ones use the target's parameter set, but still pass this link as the key.
                if (ExternalChannel == null)
                    return ParameterSet.GetDescription(this);

                return ExternalChannel.ParameterSet.GetDescription(this);
            }
        }

        /// <summary>
        /// Gets of sets the text for the channel
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public override string Text
        {
            get
            {
                // Each overridden value below follows the same rule: read from the external
                // channel when resolved, otherwise fall back to the base value. Writes go only to
                // the external channel and are dropped silently when it is unresolved, so the link
                // never keeps its own copy.
                if (ExternalChannel == null)
                    return base.Text;

                return ExternalChannel.Text;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.Text = value;
            }
        }

        /// <summary>
        /// Gets of sets the active state for the channel
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("Device Interface")]
        public override bool Active
        {
            get
            {
                if (ExternalChannel == null)
                    return base.Active;

                return ExternalChannel.Active;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.Active = value;
            }
        }

        /// <summary>
        /// Modbus register address
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("MODBUS Interface")]
        public override ushort RegisterAddress
        {
            get
            {
                if (ExternalChannel == null)
                    return base.RegisterAddress;

                return ExternalChannel.RegisterAddress;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.RegisterAddress = value;
            }
        }

        /// <summary>
        /// Multimeter Modbus device uses the field "RegisterAddress2" for storing the register location of the minimum reading
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("MODBUS Interface")]
        public override ushort RegisterAddress2
        {
            get
            {
                if (ExternalChannel == null)
                    return base.RegisterAddress2;

                return ExternalChannel.RegisterAddress2;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.RegisterAddress2 = value;
            }
        }

        /// <summary>
        /// Gets of sets the number of Modbus registers required to retrieve reading(s)
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("MODBUS Interface")]
        public override ushort RegisterCount
        {
            get
            {
                if (ExternalChannel == null)
                    return base.RegisterCount;

                return ExternalChannel.RegisterCount;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.RegisterCount = value;
            }
        }

        /// <summary>
        /// Gets the register address of the Pre-Selector required
        /// for devices being able to process both AC and DC units on input channels
        /// </summary>
        [XmlIgnore, ReadOnly(true)]
        public override ushort PreSelectorAddress
        {
            // Read-only on the link as well: there is no setter to forward.
            get
            {
                if (ExternalChannel == null)
                    return base.PreSelectorAddress;

                return ExternalChannel.PreSelectorAddress;
            }
        }

        /// <summary>
        /// Gets the value of the Pre-Selector required
        /// for devices being able to process both AC and DC units on input channels
        /// </summary>
        [XmlIgnore, ReadOnly(true)]
        public override ushort PreSelectorId
        {
            get
            {
                if (ExternalChannel == null)
                    return base.PreSelectorId;

                return ExternalChannel.PreSelectorId;
            }
        }

        /// <summary>
        /// Gets or sets the data set number for the for the calculation units
        /// in the device
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("PROFIBUS Interface")]
        public override ushort DataSet
        {
            get
            {
                if (ExternalChannel == null)
                    return base.DataSet;

                return ExternalChannel.DataSet;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.DataSet = value;
            }
        }

        /// <summary>
        /// Gets or sets the byte offset in the interface area
        /// for the calculation units in the device
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("PROFIBUS Interface")]
        public override ushort Offset
        {
            get
            {
                if (ExternalChannel == null)
                    return base.Offset;

                return ExternalChannel.Offset;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.Offset = value;
            }
        }

        /// <summary>
        /// Gets the byte count of the result in the interface area
        /// for the calculation units in the device
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("PROFIBUS Interface")]
        public override ushort ByteCount
        {
            // Read-only; the byte count comes from the target when resolved.
            get
            {
                if (ExternalChannel == null)
                    return base.ByteCount;

                return ExternalChannel.ByteCount;
            }
        }

        /// <summary>
        /// Gets or sets whether the ExternalChannel can sent data
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("Device Interface")]
        public override bool CanSend
        {
            get
            {
                if (ExternalChannel == null)
                    return base.CanSend;

                return ExternalChannel.CanSend;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.CanSend = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the ExternalChannel can receive data
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("Device Interface")]
        public override bool CanReceive
        {
            get
            {
                if (ExternalChannel == null)
                    return base.CanReceive;

                return ExternalChannel.CanReceive;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.CanReceive = value;
            }
        }

        /// <summary>
        /// Gets or sets a externalChannel for the minimum value.
        /// </summary>
        /// <value>A channel object which is the Minimum.</value>
        [XmlIgnore, ReadOnly(true), Category("Device Interface")]
        public override int MinLimit
        {
            get
            {
                if (ExternalChannel == null)
                    return base.MinLimit;

                return ExternalChannel.MinLimit;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.MinLimit = value;
            }
        }

        /// <summary>
        /// Gets or sets a externalChannel for the maximum value.
        /// </summary>
        /// <value>A channel object which is the Maximum.</value>
        [XmlIgnore, ReadOnly(true), Category("Device Interface")]
        public override int MaxLimit
        {
            get
            {
                if (ExternalChannel == null)
                    return base.MaxLimit;

                return ExternalChannel.MaxLimit;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.MaxLimit = value;
            }
        }

        /// <summary>
        /// Gets or sets a value whether limit monitoring is active
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("Device Interface")]
        public override bool LimitMonitoring
        {
            get
            {
                if (ExternalChannel == null)
                    return base.LimitMonitoring;

                return ExternalChannel.LimitMonitoring;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.LimitMonitoring = value;
            }
        }

        /// <summary>
        /// Gets or sets the ExternalChannel source id
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("Device Interface")]
        public override int SourceID
        {
            get
            {
                if (ExternalChannel == null)
                    return base.SourceID;

                return ExternalChannel.SourceID;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.SourceID = value;
            }
        }

        /// <summary>
        /// Gets or sets the ExternalChannel format type
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("Device Interface")]
        public override MeasurementFormatType FormatType
        {
            get
            {
                if (ExternalChannel == null)
                    return base.FormatType;

                return ExternalChannel.FormatType;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.FormatType = value;
            }
        }

        /// <summary>
        /// Gets or sets the ExternalChannel Modbus command
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("Device Interface")]
        public override string ModbusCommands
        {
            get
            {
                if (ExternalChannel == null)
                    return base.ModbusCommands;

                return ExternalChannel.ModbusCommands;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.ModbusCommands = value;
            }
        }

        /// <summary>
        /// Gets or sets the measurement type
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("Channel Specific")]
        public override MeasurementType MeasurementType
        {
            get
            {
                if (ExternalChannel == null)
                    return base.MeasurementType;

                return ExternalChannel.MeasurementType;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.MeasurementType = value;
            }
        }

        /// <summary>
        /// Gets or sets the display format
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("Channel Specific")]
        public override DisplayFormatType DisplayFormat
        {
            get
            {
                if (ExternalChannel == null)
                    return base.DisplayFormat;

                return ExternalChannel.DisplayFormat;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.DisplayFormat = value;
            }
        }

        /// <summary>
        /// Gets or sets the drop down list
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("Channel Specific")]
        public override string DropDownListName
        {
            get
            {
                if (ExternalChannel == null)
                    return base.DropDownListName;

                return ExternalChannel.DropDownListName;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.DropDownListName = value;
            }
        }

        /// <summary>
        /// Gets the drop down collection list
        /// </summary>
        [XmlIgnore, ReadOnly(true)]
        public override DropDownCollection DropDownCollection
        {
            get
            {
                if (ExternalChannel == null)
                    return base.DropDownCollection;

                return ExternalChannel.DropDownCollection;
            }
        }

        /// <summary>
        /// Gets or sets the measurement unit
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("Device Specific")]
        public override string Unit
        {
            get
            {
                if (ExternalChannel == null)
                    return base.Unit;

                return ExternalChannel.Unit;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.Unit = value;
            }
        }

        /// <summary>
        /// Gets or sets the phase type
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("Channel Specific")]
        public override PhaseType PhaseType
        {
            get
            {
                if (ExternalChannel == null)
                    return base.PhaseType;

                return ExternalChannel.PhaseType;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.PhaseType = value;
            }
        }

        /// <summary>
        /// Gets or sets a externalChannel for the scale.
        /// </summary>
        /// <value>A channel object which is the Scale.</value>
        [XmlIgnore, ReadOnly(true), Category("Device Interface")]
        public override int Scale
        {
            get
            {
                if (ExternalChannel == null)
                    return base.Scale;

                return ExternalChannel.Scale;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.Scale = value;
            }
        }

        /// <summary>
        /// Gets or sets the time interval
        /// </summary>
        [XmlIgnore, ReadOnly(true)]
        public override string TimeInterval
        {
            get
            {
                if (ExternalChannel == null)
                    return base.TimeInterval;

                return ExternalChannel.TimeInterval;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.TimeInterval = value;
            }
        }

        /// <summary>
        /// Gets or sets the time interval after conversion
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("Channel Specific")]
        public override TimeSpan Interval
        {
            get
            {
                if (ExternalChannel == null)
                    return base.Interval;

                return ExternalChannel.Interval;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.Interval = value;
            }
        }

        /// <summary>
        /// Gets or sets the time interval during con-/de-serialization
        /// </summary>
        [XmlIgnore]
        public override string XmlInterval
        {
            get
            {
                // Serialization reads and writes the interval through the target too, so an
                // unresolved link at save or load time falls back to the base value, and values
                // loaded into it are dropped.
                if (ExternalChannel == null)
                    return base.XmlInterval;

                return ExternalChannel.XmlInterval;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.XmlInterval = value;
            }
        }

        /// <summary>
        /// Gets or the comma seperated supported connection types
        /// </summary>
        [XmlIgnore, ReadOnly(true), Category("Support"), DisplayName("Connection Types")]
        public override string SupportedConnectionTypes
        {
            get
            {
                if (ExternalChannel == null)
                    return base.SupportedConnectionTypes;

                return ExternalChannel.SupportedConnectionTypes;
            }
            set
            {
                if (ExternalChannel != null)
                    ExternalChannel.SupportedConnectionTypes = value;
            }
        }

        /// <summary>
        /// Gets the mnemonic of the linked channel
        /// </summary>
        [XmlAttribute, Category("Internal"), DisplayName("Mnemonic"), DefaultValue(""), ReadOnly(true)]
        public override string Mnemonic
        {
            get
            {
                // The mnemonic is derived from the target and never stored here; an empty target
                // mnemonic stays empty instead of becoming "_Link".
                if (ExternalChannel != null)
                    return ExternalChannel.Mnemonic.IsNullOrEmpty()
                               ? ""
                               : ExternalChannel.Mnemonic + "_Link";

                // Unresolved links have no mnemonic.
                return "";
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ExternalChannelLink()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        protected ExternalChannelLink(Int32 imageIndex)
            : base(imageIndex)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Create a new instance of the class
        /// </summary>
        public static ExternalChannelLink NewItem()
        {
            ExternalChannelLink returnValue = new ExternalChannelLink()
                {
                    ID = Guid.NewGuid()
                };

            // Writes the backing field directly, so the ExternalChannelName naming rule does not
            // run; the new item starts named by its ID.
            returnValue.m_Name = returnValue.ID.ToString();
            // ParameterSet.GetFactory() can return null; the text and description resources are
            // only registered when a parameter set exists.
            returnValue.ParameterSet = ParameterSet.GetFactory();
            if (returnValue.ParameterSet != null)
            {
                // The resource keys are built from the GUID name, "<id>_Text" and
                // "<id>_Description", with empty values.
                returnValue.ParameterSet.AddResource(returnValue.m_Name + "_Text", "");
                returnValue.ParameterSet.AddResource(returnValue.m_Name + "_Description", "");
            }

            return returnValue;
        }

        /// <summary>
        /// Return true if the resource name already exist
        /// </summary>
        public override bool ResourceNameExist(string name)
        {
            // Like the other members, an unresolved link falls back to the base behaviour.
            if (ExternalChannel == null)
                return base.ResourceNameExist(name);

            return ExternalChannel.ResourceNameExist(name);
        }

        /// <summary>
        /// Sets the active state
        /// </summary>
        public override void SetActive(bool active)
        {
            // Activation goes only to the target; an unresolved link ignores it.
            if (ExternalChannel != null)
                ExternalChannel.SetActive(active);
        }

        #endregion

        /// <summary>
        /// Selects whether Modbus addressing comes from this device or the linked device.
        /// </summary>
        public enum ModbusAddressSource
        {
            CurrentDevice,
            TargetDevice
        }
    }
}
