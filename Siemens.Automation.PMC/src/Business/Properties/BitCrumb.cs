using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;

namespace Siemens.Automation.PMC.Business.Properties
{
	/// <summary>
	/// A bit-level device parameter that converts a compound element's value to and from the raw
	/// bytes exchanged with the device, sized by BitCount and chosen by the element's Format.
	/// </summary>
	[Serializable]
	[Localized("Text","Description")]
	public class BitCrumb : Property
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BitCrumb"/> class.
		/// </summary>
		public BitCrumb() : base(CRUMB_IMAGE_INDEX)
		{
			Active = true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BitCrumb"/> class using the specified index in the image collection.
		/// </summary>
		/// <param name="imageIndex">The index in the image collection.</param>
		protected BitCrumb(int imageIndex) : base(imageIndex)
		{
		}

		/// <summary>
		/// Creates a new BitCrumb.
		/// </summary>
		/// <returns>
		/// New BitCrumb instance
		/// </returns>
		public static BitCrumb NewItem()
		{
			// The new ID doubles as the initial name, so the resource keys below are unique per
			// instance.
			var instance = new BitCrumb {ID = Guid.NewGuid()};
			instance.m_Name = instance.ID.ToString();
			instance.Visible = true;

			// ParameterSet is assigned inside the condition; when the factory returns null no Text
			// or Description resources are registered and ParameterSet stays null.
			if ((instance.ParameterSet = ParameterSet.GetFactory()) != null)
			{
				instance.ParameterSet.AddResource(instance.m_Name + "_Text", "");
				instance.ParameterSet.AddResource(instance.m_Name + "_Description", "");
			}

			return instance;
		}

		/// <summary>
		/// Sets the active state for this property and all compound elements in the compound element list
		/// </summary>
		/// <param name="active">if set to <c>true</c> this property is active; otherwise <c>false</c>.</param>
		public override void SetActive(bool active)
		{
			Active = active;

			// Propagates the state to every child item so the whole compound follows this
			// property.
			foreach (ParameterSetItem item in Items)
			{
				item.SetActive(active);
			}
		}

		/// <summary>
		/// Computes the bit crumb value for a value using the bit offset, bit count, format type and group mask of this BitCrumb.
		/// </summary>
		/// <param name="value">value to build the bit crumb from</param>
		/// <returns>
		/// the generated bitcrumb
		/// </returns>
		public long GetBitCrumbValue(double value)
		{
			// Delegates to the shared helper so a BitCrumb and its item instances encode values
			// with the same offset, count, format and mask rules.
			return ParameterSetItemInstanceBitCrumb.GetBitCrumbValue(value, BitOffset, BitCount, FormatType, GroupMask);
		}

		/// <summary>
		/// Gets the content.
		/// </summary>
		/// <param name="device">The device.</param>
		/// <param name="compoundElement">The compound element.</param>
		/// <returns></returns>
		/// <exception cref="System.NotSupportedException"></exception>
		internal static byte[] GetContent(Device device, ICompoundElement compoundElement)
		{
			// Encodes the element's value into transport bytes; the format picks the converter and
			// BitCount picks the width for integer kinds.
			switch (compoundElement.Format)
			{
				case PropertyFormat.Float:
					return TransportValueConverter.FloatToCrumbs(compoundElement.Value.ToFloat());
				case PropertyFormat.Bool:
				case PropertyFormat.Integer:
				case PropertyFormat.Integer3WL10:
					// Widths are tried smallest first, so for example a BitCount of 12 uses the
					// 16-bit converter and 40 uses the 64-bit one.
					if (compoundElement.BitCount <= 8)
					{
						return TransportValueConverter.SByteToCrumbs(compoundElement.Value.ToSByte());
					}
					if (compoundElement.BitCount <= 16)
					{
						return TransportValueConverter.Int16ToCrumbs(compoundElement.Value.ToShort());
					}
					if (compoundElement.BitCount <= 32)
					{
						return TransportValueConverter.Int32ToCrumbs(compoundElement.Value.ToInt());
					}
					if (compoundElement.BitCount <= 64)
					{
						return TransportValueConverter.LongToCrumbs(compoundElement.Value.ToLong());
					}

					// BitCount above 64 has no integer converter.
					throw new NotSupportedException();

				case PropertyFormat.Text:
					// Integer division drops a partial byte, so a BitCount of 20 gives a 2-byte
					// buffer.
					var strLene = compoundElement.BitCount / 8; // bit count to byte count.
					var arrBytees = new byte[strLene];

					var str = compoundElement.Value.ToString();

					// a text property has at most the device length, but it could be smaller
					var strLen = str.Length;
					// Longer strings are cut to the buffer size; shorter ones leave the remaining
					// bytes at zero.
					if (strLen > strLene)
					{
						strLen = strLene;
					}

					// Characters are copied in pairs, then the odd last one on its own; for strLen
					// 5 the loop copies indices 0 to 3 and the tail copies index 4.
					var tag = strLen % 2;
					for (int i = 0; i < strLen / 2; i++)
					{
						// Each char is narrowed to one byte, so only the low byte of the character
						// is kept.
						arrBytees[2 * i] = (byte) str[2 * i];
						arrBytees[2 * i + 1] = (byte) str[2 * i + 1];
					}

					if (tag > 0)
					{
						arrBytees[2 * (strLen / 2)] = (byte) str[2 * (strLen / 2)];
					}

					return arrBytees;
				case PropertyFormat.Unsigned:
					if (compoundElement.BitCount <= 8)
					{
						return TransportValueConverter.ByteToCrumbs(compoundElement.Value.ToByte());
					}
					if (compoundElement.BitCount <= 16)
					{
						return TransportValueConverter.UInt16ToCrumbs(compoundElement.Value.ToUShort());
					}
					if (compoundElement.BitCount <= 32)
					{
						return TransportValueConverter.UInt32ToCrumbs(compoundElement.Value.ToUInt());
					}
					if (compoundElement.BitCount <= 64)
					{
						return TransportValueConverter.ULongToCrumbs(compoundElement.Value.ToULong());
					}

					throw new NotSupportedException();
				case PropertyFormat.BaudRate:
					return device.BaudrateToContentValue(compoundElement.Value.ToBaudRate());
                case PropertyFormat.BitSettings:
                    return device.BitSettingsToContentValue(compoundElement.Value.ToBitSettings());
				case PropertyFormat.Unsgined32RegistersSwappedTimeStamp3WL10:
					return TransportValueConverter.Int32ToCrumbs(408878100);
				case PropertyFormat.Unsgined32RegistersSwappedTimeStamp:
					return TransportValueConverter.Int32ToCrumbs(408878100);
                case PropertyFormat.IPAddress:
                    return TransportValueConverter.IPAddressToTransportValueReturnByte(compoundElement.Value.ToString());
				default:
					throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Sets the content.
		/// </summary>
		/// <param name="device">The device.</param>
		/// <param name="compoundElement">The compound element.</param>
		/// <param name="value">The value.</param>
		/// <exception cref="System.NotSupportedException"></exception>
		internal static void SetContent(Device device, ICompoundElement compoundElement, byte[] value)
		{
			// Decodes device bytes into a value and stores it on the element with the element's
			// scale.
			object outValue = null;

			switch (compoundElement.Format)
			{
				case PropertyFormat.Bool:
				case PropertyFormat.Integer:
					if (compoundElement.BitCount <= 8)
					{
						outValue = TransportValueConverter.CrumbsToSByte(value);
					}
					else if (compoundElement.BitCount <= 16)
					{
						outValue = TransportValueConverter.CrumbsToInt16(value);
					}
					else if (compoundElement.BitCount <= 32)
					{
						outValue = TransportValueConverter.CrumbsToInt32(value);
					}
					else if (compoundElement.BitCount <= 64)
					{
						outValue = TransportValueConverter.CrumbsToLong(value);
					}
					else
					{
						throw new NotSupportedException();
					}
					break;
				// Unlike GetContent, this format is read with the swapped 32-bit decoder
				// regardless of BitCount.
				case PropertyFormat.Integer3WL10:
					outValue = TransportValueConverter.CrumbsToInt32Swapped(value);
					break;
				case PropertyFormat.Text:
					outValue = TransportValueConverter.CrumbsToText(value);
					break;
				case PropertyFormat.Unsigned:
					if (compoundElement.BitCount <= 8)
					{
						outValue = TransportValueConverter.CrumbsToByte(value);
					}
					else if (compoundElement.BitCount <= 16)
					{
						outValue = TransportValueConverter.CrumbsToUInt16(value);
					}
					else if (compoundElement.BitCount <= 32)
					{
						outValue = TransportValueConverter.CrumbsToUInt32(value);
					}
					else if (compoundElement.BitCount <= 64)
					{
						outValue = TransportValueConverter.CrumbsToULong(value);
					}
					else
					{
						throw new NotSupportedException();
					}
					break;
				case PropertyFormat.BaudRate:
					outValue = device.BaudrateFromContentValue(value);
					break;
                case PropertyFormat.BitSettings:
                    outValue = device.BitSettingsFromContentValue(value);
			        break;
				case PropertyFormat.Unsgined32RegistersSwappedTimeStamp3WL10:
					outValue = TransportValueConverter.CrumbsToUnsgined32RegistersSwappedTimeStamp(value);
					break;
				case PropertyFormat.Unsgined32RegistersSwappedTimeStamp:
					outValue = TransportValueConverter.CrumbsToUnsgined32RegistersSwappedTimeStamp(value);
					break;
				// PACTimestamp and Timestamp can only be read here; GetContent throws
				// NotSupportedException for them.
				case PropertyFormat.PACTimestamp:
					outValue = TransportValueConverter.TransportValueToPACTimestamp(value);
					break;
                case PropertyFormat.Timestamp:
				    outValue = TransportValueConverter.CrumbsToDateTimeUtc(value);
				    break;
				case PropertyFormat.Float:
					outValue = TransportValueConverter.CrumbsToFloat(value);
					break;
                case PropertyFormat.IPAddress:
                    outValue = TransportValueConverter.TransportValueToIPAddress(value);
				    break;
				default:
					throw new NotSupportedException();
			}

			// Scale is applied when storing, so every branch above hands over the unscaled raw
			// value.
			compoundElement.Value.SetValue(outValue, compoundElement.Scale);
		}

		#region Active

		[XmlAttribute]
		[Category("Device Interface")]
		[DefaultValue(true)]
		public virtual bool Active
		{
			get { return m_Active; }
			set { m_Active = value; }
		}

		private bool m_Active = true;

		#endregion
		#region CanSend

		[XmlAttribute]
		[Category("Device Interface")]
		[DefaultValue(false)]
		public virtual bool CanSend
		{
			get { return m_CanSend; }
			set { m_CanSend = value; }
		}

		private bool m_CanSend;

		#endregion
		#region CanReceive

		[XmlAttribute]
		[Category("Device Interface")]
		[DefaultValue(true)]
		public virtual bool CanReceive
		{
			get { return m_CanReceive; }
			set { m_CanReceive = value; }
		}

		private bool m_CanReceive = true;

		#endregion

		#region BitOffset

		/// <summary>
		/// Gets or sets the BitOffset for this BitCrumb instance.
		/// </summary>
		/// <value>
		/// The bit offset.
		/// </value>
		[XmlAttribute]
		[Category("BitCrumb Interface")]
		public virtual int BitOffset { get; set; }

		#endregion
		#region BitCount

		/// <summary>
		/// Gets or sets the BitCount for this BitCrumb instance.
		/// </summary>
		/// <value>
		/// BitCount for this BitCrumb instance.
		/// </value>
		[XmlAttribute]
		[Category("BitCrumb Interface")]
		public virtual int BitCount { get; set; }

		#endregion

		#region StatusBitPresent

		[XmlAttribute]
		[Category("Channel Specific")]
		[DefaultValue(false)]
		public bool StatusBitPresent { get; set; }

		#endregion

		#region CompoundStatus

		/// <summary>
		/// Gets or sets the compound status.
		/// </summary>
		/// <value>
		/// The compound status.
		/// </value>
		[XmlIgnore]
		[Category("BitCrumb Interface")]
		[DisplayName("CompoundStatus")]
		[TypeConverter(typeof(Siemens.Automation.PMC.Controls.TreeSelector.NameTypeConverter))]
		[Editor(typeof(Siemens.Automation.PMC.Controls.TreeSelector.NameEditor), typeof(UITypeEditor))]
		[Siemens.Automation.PMC.Controls.TreeSelector.Item(new []{ typeof(CompoundStatus) })]
		[Siemens.Automation.PMC.Controls.TreeSelector.Tree(new []{"Property","Channel","HardwareChannel"})]
		public virtual CompoundStatus CompoundStatus
		{
			get
			{
				// Resolved lazily by name and cached; channels are searched before properties.
				if (m_CompoundStatus == null)
				{
					if (string.IsNullOrEmpty(m_CompoundStatusName))
					{
						return null;
					}

					Item item;
					if (!ParameterSet.DictionaryChannels.TryGetValue(m_CompoundStatusName, out item) && !ParameterSet.DictionaryProperties.TryGetValue(m_CompoundStatusName, out item))
					{
						// A non-empty name that matches nothing throws rather than returning null.
						throw new Exception(string.Format("BitCrumb.CompoundProperty: CompoundProperty name {0} does not exist", m_CompoundStatusName));
					}

					// A match that is not a CompoundStatus throws InvalidCastException here.
					m_CompoundStatus = (CompoundStatus)item;
				}

				return m_CompoundStatus;
			}
			set
			{
				m_CompoundStatus = value;
				// Setting null clears the cached object but keeps the old name, so the next get
				// resolves that name again.
				if (null != value)
				{
					m_CompoundStatusName = value.Name;
				}
			}
		}

		private CompoundStatus m_CompoundStatus;

		#endregion
		#region CompoundStatusName

		/// <summary>
		/// Gets or sets the CompoundStatusName
		/// </summary>
		/// <value>
		/// The name of the Compound Property.
		/// </value>
		[XmlAttribute]
		[Browsable(false)]
		public virtual string CompoundStatusName
		{
			get { return m_CompoundStatusName; }
			set { m_CompoundStatusName = value; }
		}

		private string m_CompoundStatusName ="";

		#endregion

		#region FormatType

		[XmlAttribute]
		[Category("Device Interface")]
		public virtual MeasurementFormatType FormatType
		{
			get { return m_FormatType; }
			set { m_FormatType = value; }
		}

		private MeasurementFormatType m_FormatType = MeasurementFormatType.Integer16;

		#endregion
		#region GroupMask

		/// <summary>
		/// Gets or sets the group mask.
		/// </summary>
		/// <value>The group mask.</value>
		[XmlAttribute]
		[Category("Device Interface")]
		[DefaultValue(0)]
		public long GroupMask { get; set; }

		#endregion

		#region Scale

		[XmlAttribute]
		[Category("Device Interface")]
		[DefaultValue(0)]
		public virtual int Scale { get; set; }

		#endregion

		#region DisplayFormat

		[XmlAttribute]
		[Category("BitCrumb Specific")]
		[DefaultValue(DisplayFormatType.Scale)]
		public virtual DisplayFormatType DisplayFormat
		{
			get { return m_DisplayFormat; }
			set { m_DisplayFormat = value; }
		}

		private DisplayFormatType m_DisplayFormat;

		#endregion

		#region SupportedConnectionTypes

		/// <summary>
		/// Gets or sets the supported connection types
		/// </summary>
		[XmlAttribute]
		[Category("Support")]
		[DisplayName("Connection Types")]
		[ExtendedDropDownListTypeEditor.DropDownList("NetworkTypeList")]
		[Editor("Siemens.Automation.PMC.Business.Properties.ExtendedDropDownListTypeEditor", typeof(UITypeEditor))]
		public string SupportedConnectionTypes
		{
			get { return m_SupportedConnectionTypes; }
			set { m_SupportedConnectionTypes = value; }
		}

		private string m_SupportedConnectionTypes = null;

		#endregion
		private const int CRUMB_IMAGE_INDEX = 42;
	}
}
