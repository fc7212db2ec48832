/*
 * Describes one measurement channel of a device as a serializable parameter-set item. It holds the
 * MODBUS register addresses and count, the PROFIBUS data set and offset, send and receive flags,
 * limits, measurement and display format, unit, phase and supported connection types. Most
 * settings are virtual properties over private fields, so subclasses built through the protected
 * constructor can override them. TimeSpan values and the function-code enum are kept out of XML
 * and persisted through string properties. The IChannelExtensions.WriteValue extension encodes a
 * double for a channel's format and sends it to the device as a WriteMultipleRegisters command.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Controls;


namespace Siemens.Automation.PMC.Business.Properties
{
	#region Channel
    /// <summary>
    /// Extension helpers for IChannel; WriteValue is the path from a numeric value to a register
    /// write on the device.
    /// </summary>
    public static class IChannelExtensions
    {
        /// <summary>
        /// Encodes value into transport registers according to the channel's MeasurementFormatType
        /// and passes them, with the channel, to the device's communication channel as a
        /// WriteMultipleRegisters command. The channel's Device and its CommunicationChannel must
        /// be set.
        /// </summary>
        public static void WriteValue(this IChannel channel, double value)
        {
            // Starts empty; FloatTimestamp and any format not listed below keep it empty, and it
            // is still handed to Process.
            ushort[] transportValue = new ushort[0];

            switch (channel.MeasurementFormatType)
            {
                case MeasurementFormatType.Double:
                    transportValue = TransportValueConverter.DoubleToTransportValue(Convert.ToDouble(value));
                    break;
                case MeasurementFormatType.Float:
                    // Narrowing to float keeps only about seven significant digits, e.g.
                    // 123456789.0 becomes 123456792.
                    transportValue = TransportValueConverter.FloatToTransportValue(Convert.ToSingle(value));
                    break;
                case MeasurementFormatType.Unsigned32:
                    // Convert.ToUInt32 rounds to the nearest integer with ties to even (2.5 gives
                    // 2, 3.5 gives 4) and throws OverflowException when the rounded value falls
                    // outside 0 to UInt32.MaxValue, e.g. for -1.0.
                    transportValue = TransportValueConverter.UInt32ToTransportValue(Convert.ToUInt32(value));
                    break;
                case MeasurementFormatType.FloatTimestamp:
                    break;
                default:
                    break;
            }

            IRequest request;
            // The request created by Process comes back through the out parameter and is not used
            // here; the ActionCommand carries the encoded registers.
            channel.Device.CommunicationChannel.Process(out request, "WriteMultipleRegisters", channel, new Siemens.Automation.PMC.Protocols.ActionCommand(transportValue));
        }
    }

    [Serializable]
	[Localized("Text", "Description")]
	public class Channel : ParameterSetItem, IRegisterAddress
	{
		/// <summary>
		/// Image index the public constructor hands to the base class; subclasses pass their own
		/// through the protected constructor.
		/// </summary>
		private const int CHNL_IMAGE_INDEX = 5;
		/// <summary>
		/// Backs SupportedModbusFunctionCodes, ModbusFunctionCodeParameter and
		/// SupportedModbusFunctionCodesSavedValue; the first is excluded from XML, so only the
		/// parameter and the CodeToSave string are written.
		/// </summary>
		private ModbusFunctionCodesStruct m_ModbusCodeStruct;
		private bool m_CanSend = false;
		private bool m_CanReceive = true;
		private int  m_SourceID = -1;
		private bool m_Active = true;
		/// <summary>
		/// Two registers by default, matching the RegisterCount DefaultValue; ByteCount derives 4
		/// bytes from it.
		/// </summary>
		private ushort m_RegisterCount = 2;
		private int m_MinLimit;
		private int m_MaxLimit;
		private MeasurementFormatType m_FormatType;
		private string m_ModbusCommands = "";
		private MeasurementType m_MeasurementType;
		private DisplayFormatType m_DisplayFormat;
		private string m_DropDownListName = "";
        private string m_Unit = "";
        /// <summary>
        /// Reached only through the TimeInterval string property, which is its only serialized
        /// form.
        /// </summary>
        private System.TimeSpan m_SampleRate;
		/// <summary>
		/// Shared by Interval for code and by XmlInterval, which writes it to XML under the
		/// attribute name Interval.
		/// </summary>
		private TimeSpan m_Interval;
		private string m_SupportedConnectionTypes;
        private PhaseType m_PhaseType;

        /// <summary>
        /// Sets Float as the measurement format and ConnectionType3P4W as the supported connection
        /// type; all other fields keep their initializers.
        /// </summary>
        public Channel() : base(CHNL_IMAGE_INDEX)
		{
			m_FormatType = MeasurementFormatType.Float;
            m_SupportedConnectionTypes = "ConnectionType3P4W";
		}

		/// <summary>
		/// Lets a subclass choose the image index; it skips the format and connection-type
		/// defaults, so FormatType stays at the enum's zero value and SupportedConnectionTypes
		/// stays null.
		/// </summary>
		protected Channel(int imageIndex)
			: base(imageIndex)
		{
		}

		/// <summary>
		/// Creates a channel with a new GUID as ID and name. When ParameterSet.GetFactory yields
		/// null, no _Text or _Description resources are registered for that name.
		/// </summary>
		public static Channel NewItem()
		{
			Channel item = new Channel();
			item.ID = System.Guid.NewGuid();
			item.m_Name = item.ID.ToString();
			item.ParameterSet = ParameterSet.GetFactory();
			if (item.ParameterSet != null)
			{
				item.ParameterSet.AddResource(item.m_Name + "_Text", "");
				item.ParameterSet.AddResource(item.m_Name + "_Description", "");
			}
			return item;
		}

		#region Device Interface
		[XmlAttribute]
		[System.ComponentModel.Category("Device Interface")]
		[System.ComponentModel.DefaultValue(true)]
		public virtual bool Active
		{
			get
			{
				return m_Active;
			}
			set
			{
				m_Active = value;
			}
		}

		
		/// <summary>
		/// Gets or sets the MODBUS function code which is supported.
		/// </summary>
		[XmlIgnore]
		[System.ComponentModel.Category("Device Interface")]
		[System.ComponentModel.Editor("Siemens.Automation.PMC.Business.Properties.ModbusFunctionCodeTypeEditor", typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.DefaultValue(ModbusFunctionCodes.None)]
		public ModbusFunctionCodes SupportedModbusFunctionCodes
		{
			get
			{
				return m_ModbusCodeStruct.Code;
			}
			set
			{
				m_ModbusCodeStruct.Code = value;
			}
		}

		[XmlAttribute]
		[System.ComponentModel.Category("Device Interface")]
		[System.ComponentModel.DefaultValue(0)]
		public UInt16 ModbusFunctionCodeParameter
		{
			get
			{
				return m_ModbusCodeStruct.ModbusCodeParameter;
			}
			set
			{
				m_ModbusCodeStruct.ModbusCodeParameter = value;
			}
		}

		[XmlAttribute]
		[System.ComponentModel.DefaultValue("")]
		public string SupportedModbusFunctionCodesSavedValue
		{
			get
			{
				return m_ModbusCodeStruct.CodeToSave;
			}
			set
			{
				m_ModbusCodeStruct.CodeToSave = value;
			}
		}

		[XmlIgnore]
		public ModbusFunctionCodesStruct SupportedModbusFunctions
		{
			get
			{
				return m_ModbusCodeStruct;
			}
		}
		#endregion

		#region MODBUS Interface
		[XmlAttribute]
		[System.ComponentModel.Category("MODBUS Interface")]
		[System.ComponentModel.DefaultValue(0)]
		public virtual UInt16 RegisterAddress { get; set; }


        [XmlAttribute]
        [System.ComponentModel.Category("MODBUS Interface")]
        [System.ComponentModel.DefaultValue(0)]
        public virtual UInt16 RegisterAddress2 { get; set; }


		[XmlAttribute]
		[System.ComponentModel.Category("MODBUS Interface")]
		[System.ComponentModel.DefaultValue(2)]
		public virtual UInt16 RegisterCount
		{
			get
			{
				return m_RegisterCount;
			}
			set
			{
				m_RegisterCount = value;
			}
		}

		/// <summary>
		/// Fixed at 0xffff for a plain Channel; the getter is virtual, so a subclass can return
		/// another value. PreSelectorId below works the same way.
		/// </summary>
		[XmlIgnore]
		public virtual UInt16 PreSelectorAddress
		{
			get
			{
				return 0xffff;
			}
		}

		[XmlIgnore]
		public virtual UInt16 PreSelectorId
		{
			get
			{
				return 0xffff;
			}
		}
		#endregion

		#region PROFIBUS Interface

		[XmlAttribute]
		[System.ComponentModel.Category("PROFIBUS Interface")]
		[System.ComponentModel.DefaultValue(0)]
		public virtual UInt16 DataSet { get; set; }


		[XmlAttribute]
		[System.ComponentModel.Category("PROFIBUS Interface")]
		[System.ComponentModel.DefaultValue(0)]
		public virtual UInt16 Offset { get; set; }


		[XmlIgnore]
		[System.ComponentModel.Category("PROFIBUS Interface")]
		public virtual UInt16 ByteCount
		{
			get
			{
				// Two bytes per register: the default RegisterCount of 2 gives 4. The int product
				// is cast unchecked, so 32768 registers would give 65536, which wraps to 0.
				return (UInt16)(RegisterCount * 2);
			}
		}
		#endregion

		#region Channel Interface

		#region Device Specific

		[XmlAttribute]
		[System.ComponentModel.Category("Device Interface")]
		[System.ComponentModel.DefaultValue(false)]
		public virtual bool CanSend
		{
			get
			{
				return m_CanSend;
			}
			set
			{
				m_CanSend = value;
			}
		}

		[XmlAttribute]
		[System.ComponentModel.Category("Device Interface")]
		[System.ComponentModel.DefaultValue(true)]
		public virtual bool CanReceive
		{
			get
			{
				return m_CanReceive;
			}
			set
			{
				m_CanReceive = value;
			}
		}

		[XmlAttribute]
		[System.ComponentModel.Category("Device Interface")]
		public virtual int MinLimit
		{
			get
			{
				return m_MinLimit;
			}
			set
			{
				m_MinLimit = value;
			}
		}

		[XmlAttribute]
		[System.ComponentModel.Category("Device Interface")]
		public virtual int MaxLimit
		{
			get
			{
				return m_MaxLimit;
			}
			set
			{
				m_MaxLimit = value;
			}
		}

		[XmlAttribute]
		[System.ComponentModel.Category("Device Interface")]
		[System.ComponentModel.DefaultValue(-1)]
		public virtual int SourceID
		{
			get
			{
				return m_SourceID;
			}
			set
			{
				m_SourceID = value;
			}
		}

		[XmlAttribute]
		[System.ComponentModel.Category("Device Interface")]
		[System.ComponentModel.DefaultValue(false)]
		public virtual bool LimitMonitoring { get; set; }

		[XmlAttribute]
		[System.ComponentModel.Category("Device Interface")]
		public virtual MeasurementFormatType FormatType
		{
			get
			{
				return m_FormatType;
			}
			set
			{
				m_FormatType = value;
			}
		}

		[XmlAttribute]
		[System.ComponentModel.Category("Device Interface")]
		[System.ComponentModel.DefaultValue("")]
		public virtual string ModbusCommands
		{
			get
			{
				return m_ModbusCommands;
			}
			set
			{
				m_ModbusCommands = value;
			}
		}

        [XmlAttribute]
        [System.ComponentModel.Category("Channel Specific")]
        [System.ComponentModel.DefaultValue(false)]
        public virtual bool StatusBitPresent { get; set; }
		#endregion

		#region Channel Specific
		[XmlAttribute]
		[System.ComponentModel.Category("Channel Specific")]
		public virtual MeasurementType MeasurementType
		{
			get
			{
				return m_MeasurementType;
			}
			set
			{
				m_MeasurementType = value;
			}
		}

		[XmlAttribute]
		[System.ComponentModel.Category("Channel Specific")]
		[System.ComponentModel.DefaultValue(DisplayFormatType.Scale)]
		public virtual DisplayFormatType DisplayFormat
		{
			get
			{
				return m_DisplayFormat;
			}
			set
			{
				m_DisplayFormat = value;
			}
		}

		[XmlAttribute]
		[System.ComponentModel.Category("Channel Specific")]
		[System.ComponentModel.Editor(typeof(DropDownListEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public virtual string DropDownListName
		{
			get
			{
				return m_DropDownListName;
			}
			set
			{
				m_DropDownListName = value;
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public virtual DropDownCollection DropDownCollection
		{
			get
			{
				// An empty or null list name yields no collection; otherwise the named collection
				// is looked up in the owning ParameterSet on every read.
				if (!string.IsNullOrEmpty(DropDownListName))
					return ParameterSet.GetDropDownCollection(DropDownListName);
				return null;
			}
		}

		[XmlAttribute]
		[System.ComponentModel.DefaultValue("")]
		[System.ComponentModel.Category("Device Specific")]
		public virtual string Unit
		{
			get
			{
				return m_Unit;
			}
			set
			{
				m_Unit = value;
			}
		}

        [XmlAttribute]
        [System.ComponentModel.Category("Channel Specific")]
        public virtual PhaseType PhaseType
        {
            get
            {
                return this.m_PhaseType;
            }
            set
            {
                this.m_PhaseType = value;
            }
        }

        [XmlAttribute]
        [System.ComponentModel.Category("Device Interface")]
        [System.ComponentModel.DefaultValue(0)]
        public virtual int Scale { get; set; }


        [XmlAttribute]
        [Browsable(false)]
        public virtual string TimeInterval
        {
            get
            {
                // Serialized form of m_SampleRate in TimeSpan's constant format, e.g. five minutes
                // reads as 00:05:00.
                return m_SampleRate.ToString();
            }
            set
            {
                // A string TryParse rejects leaves m_SampleRate at TimeSpan.Zero, so unreadable
                // XML input becomes 00:00:00 instead of throwing.
                System.TimeSpan.TryParse(value, out m_SampleRate);
            }
        }

        /// <summary>
        /// Not serialized directly; XmlInterval stores the same field.
        /// </summary>
        [XmlIgnore]
        [System.ComponentModel.Category("Channel Specific")]
        public virtual TimeSpan Interval
        {
            get
            {
                return m_Interval;
            }
            set
            {
                m_Interval = value;
            }
        }

        /// <summary>
        /// Writes m_Interval under the XML name Interval; because of the DefaultValue,
        /// XmlSerializer leaves the attribute out when the interval is zero. Unparsable input sets
        /// the interval to zero.
        /// </summary>
        [XmlAttribute("Interval")]
        [Browsable(false)]
        [System.ComponentModel.DefaultValue("00:00:00")]
        public virtual string XmlInterval
        {
            get
            {
                return m_Interval.ToString();
            }
            set
            {
                TimeSpan.TryParse(value, out m_Interval);
            }
        }
		#endregion

		#endregion

        [XmlAttribute]
        [System.ComponentModel.Category("Support")]
        [System.ComponentModel.DisplayName("Connection Types")]
        [Siemens.Automation.PMC.Business.Properties.ExtendedDropDownListTypeEditor.DropDownList("NetworkTypeList")]
        [System.ComponentModel.Editor("Siemens.Automation.PMC.Business.Properties.ExtendedDropDownListTypeEditor", typeof(System.Drawing.Design.UITypeEditor))]
        public virtual string SupportedConnectionTypes
        {
            get
            {
                return this.m_SupportedConnectionTypes;
            }
            set
            {
                this.m_SupportedConnectionTypes = value;
            }
        }


		public override void SetActive(bool active)
		{
			// Sets this channel's flag first, then passes the same value to every child item, each
			// of which applies its own SetActive in turn.
			Active = active;
			foreach (ParameterSetItem propertyItem in Items)
			{
				propertyItem.SetActive(active);
			}
		}

		/// <summary>
		/// Overwrite ResourceNameExist to hide the description resource name,
		/// as it is not visible.
		/// </summary>
		public override bool ResourceNameExist(string name)
		{
			// A name counts as taken if the base check finds it or if name plus _Description is a
			// resource key; for a name X this also checks X_Description.
			return base.ResourceNameExist(name) || ParameterSet.ResourceContainsKey(name + "_Description");
		}
	}
	#endregion
}
