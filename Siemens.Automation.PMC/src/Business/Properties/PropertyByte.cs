/*
 * Describes a single-register device property as a serializable parameter-set item, with MODBUS
 * register addresses, PROFIBUS data set and offset, send and receive flags, byte format,
 * measurement type and supported connection types. Unlike Channel it keeps an explicit backing
 * field for almost every setting, starts hidden and not visible, and shows its register count of 1
 * as read-only in the property grid. NewItem creates an instance with a fresh GUID name and empty
 * text and description resources, SetActive spreads the active flag down through child items, and
 * ResourceNameExist also treats the _Description key as taken.
 */
using System;
using System.ComponentModel;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Business.Properties
{
	/// <summary>
	/// The PropertyByte class represents a property which is one byte width
	/// </summary>
	[Serializable]
	[Localized("Text", "Description")]
	public class PropertyByte : ParameterSetItem, IRegisterAddress
	{
		private const int CHNL_IMAGE_INDEX = 4;

		/// <summary>
		/// Valid (0x70) includes the InValidRange (0x10) and Available (0x40) bits plus 0x20, so
		/// masks built from these members overlap.
		/// </summary>
		public enum Bits
		{
			InValidRange = 0x00010,
			Available    = 0x00040,
			Valid        = 0x00070,
		}

		/// <summary>
		/// New instances start hidden; Hidden is written to XML and its DefaultValue of true
		/// matches this initializer.
		/// </summary>
		private bool m_Hidden = true;
		private ModbusFunctionCodesStruct m_ModbusCodeStruct;
		private bool m_ReadOnly = false;
		/// <summary>
		/// Visible is not serialized, so every instance starts not visible whatever the XML holds.
		/// </summary>
		private bool m_Visible = false;
		private bool m_Active = true;
		private UInt16 m_RegisterAddress = 0;
		private UInt16 m_RegisterAddress2;
		/// <summary>
		/// One register by default; the property grid shows RegisterCount read-only, but code and
		/// XML can still set it.
		/// </summary>
		private UInt16 m_RegisterCount = 1;
		private UInt16 m_PROFIBUSDataSet = 0;
		private UInt16 m_PROFIBUSOffset = 0;
		private bool m_CanSend = false;
		private bool m_CanReceive = true;
		private int m_SourceID = -1;
		private PropertyByteFormatType m_FormatType;
		private MeasurementType m_MeasurementType;
		private string m_SupportedConnectionTypes;

		/// <summary>
		/// Sets LowByte format and ConnectionType3P4W through the virtual setters, so a subclass
		/// override of those setters runs before that subclass's constructor body.
		/// </summary>
		public PropertyByte()
			:base(CHNL_IMAGE_INDEX)
		{
			FormatType = PropertyByteFormatType.LowByte;
            SupportedConnectionTypes = "ConnectionType3P4W";
		}


		/// <summary>
		/// Subclass constructor that skips those defaults: FormatType keeps the enum's zero value
		/// and SupportedConnectionTypes stays null.
		/// </summary>
		protected PropertyByte(int imageIndex)
			: base(imageIndex)
		{
		}


		/// <summary>
		/// Gives the item a new GUID as ID and name, and registers empty _Text and _Description
		/// resources only when GetFactory returns a ParameterSet.
		/// </summary>
		public static PropertyByte NewItem()
		{
			PropertyByte item = new PropertyByte();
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

		/// <summary>
		/// Kept in its own field instead of the base implementation, and hidden from XML and the
		/// property grid.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		[DefaultValue(false)]
		public override bool ReadOnly
		{
			get
			{
				return m_ReadOnly;
			}
			set
			{
				m_ReadOnly = value;
			}
		}

		[XmlAttribute]
		[Browsable(false)]
		[System.ComponentModel.DefaultValue(true)]
		public override bool Hidden
		{
			get
			{
				return m_Hidden;
			}
			set
			{
				m_Hidden = value;
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		[System.ComponentModel.DefaultValue(false)]
		public override bool Visible
		{
			get
			{
				return m_Visible;
			}
			set
			{
				m_Visible = value;
			}
		}

		/// <summary>
		/// Unlike most settings here this property is not virtual, so subclasses cannot override
		/// it; SetActive writes it.
		/// </summary>
		[XmlAttribute]
		[System.ComponentModel.Category("Device Interface")]
		[System.ComponentModel.DefaultValue(true)]
		public bool Active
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

		/// <summary>
		/// Both register addresses start at 0; the second has no initializer, but UInt16 fields
		/// default to 0.
		/// </summary>
		[XmlAttribute]
		[System.ComponentModel.Category("MODBUS Interface")]
		[System.ComponentModel.DefaultValue(0)]
		public UInt16 RegisterAddress
		{
			get
			{
				return m_RegisterAddress;
			}
			set
			{
				m_RegisterAddress = value;
			}
		}


        [XmlAttribute]
        [System.ComponentModel.Category("MODBUS Interface")]
        [System.ComponentModel.DefaultValue(0)]
        public UInt16 RegisterAddress2
        {
            get
            {
                return m_RegisterAddress2;
            }
            set
            {
               m_RegisterAddress2 = value;
            }
        }


		[XmlAttribute]
		[System.ComponentModel.Category("PROFIBUS Interface")]
		[System.ComponentModel.DefaultValue(0)]
		public virtual UInt16 DataSet
		{
			get
			{
				return m_PROFIBUSDataSet;
			}
			set
			{
				m_PROFIBUSDataSet = value;
			}
		}

		[XmlAttribute]
		[System.ComponentModel.Category("PROFIBUS Interface")]
		[System.ComponentModel.DefaultValue(0)]
		public virtual UInt16 Offset
		{
			get
			{
				return m_PROFIBUSOffset;
			}
			set
			{
				m_PROFIBUSOffset = value;
			}
		}

		[XmlAttribute]
		[System.ComponentModel.Category("Device Interface")]
		[System.ComponentModel.DefaultValue(1)]
		[System.ComponentModel.ReadOnly(true)]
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
		public virtual PropertyByteFormatType FormatType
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
			// Stores the flag here first, then hands it to each child item so the whole subtree
			// ends with the same state.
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
			// For a name N, returns true when the base check finds N or the resource key
			// N_Description exists, so a name whose description resource is still present is
			// reported as existing.
			return base.ResourceNameExist(name) || ParameterSet.ResourceContainsKey(name + "_Description");
		}
	}
}
