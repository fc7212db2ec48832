/*
 * Describes one addressable device value: where it lives on MODBUS registers, PROFIBUS data sets
 * or HTTP endpoints, plus flags and selector ids, stored as XML attributes. It also converts
 * between a property's typed Value and arrays of 16-bit register words. GetTransportValue encodes
 * a value for writing and SetTransportValue decodes received words back into the Value. Both
 * choose the encoding from the property's Format and, for numeric formats, from RegisterCount; a
 * Device supplies the device-specific encodings. Date formats are paired with a sibling property
 * whose name has "Date" replaced by "Time", so a date and its time travel in one register block.
 * NewItem builds a fresh instance with a GUID name and empty text and description resources.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    using Siemens.Automation.PMC.Business.Properties.TypeConverters;
    using Siemens.Automation.PMC.Business.Devices;
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Drawing.Design;
    using Siemens.Automation.PMC.Utils;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Controls;
    using Siemens.Automation.PMC.Properties;

    /// <summary>
    /// Adds register, PROFIBUS and HTTP addressing to the base Property. Members marked
    /// XmlAttribute are stored as attributes. XmlIgnore members are either computed or persisted
    /// through another member.
    /// </summary>
    [Serializable]
    public class DeviceProperty : Property, IRegisterAddress
    {
        #region C'Tors

        /// <summary>
        /// Parameterless so the XML serializer can create instances. It passes this class's image
        /// index to the protected constructor, which derived types call with their own index.
        /// </summary>
        public DeviceProperty()
            : this(DEVPROP_IMAGE_INDEX)
        {
            //Default DeviceProperty
        }

        /// <summary>
        /// Sets the defaults named in the DefaultValue attributes below, Active true and Step 1, so
        /// unchanged values match their declared defaults. The three HTTP strings start empty
        /// rather than null, matching their "" defaults.
        /// </summary>
        protected DeviceProperty(int imageIndex) : base(imageIndex)
        {
            m_Active = true;
            m_Step = 1;
            HttpPropertyPath = "";
            HttpReadUrl = "";
            HttpWriteUrl = "";
        }

        #endregion

        #region Properties


        /// <summary>
        /// Shared backing store for the Modbus function code. SupportedModbusFunctionCode,
        /// ModbusFunctionCodeParameter and SupportedModbusFunctionCodesString each read and write
        /// one of its members, and SupportedModbusFunctions returns it whole.
        /// </summary>
        private ModbusFunctionCodesStruct m_ModbusCodeStruct;
        private const int DEVPROP_IMAGE_INDEX = 41;
        /// <summary>
        /// Backing field of Step; the constructor sets it to 1.
        /// </summary>
        private float m_Step;
        /// <summary>
        /// Backing field of HttpWriteUrl; the constructor sets it to an empty string.
        /// </summary>
        private string m_HttpWriteUrl;

        /// <summary>
        /// Every scaled conversion in GetTransportValue and SetTransportValue receives this value,
        /// for example ToShortScaled, ToIntScaled and SetUnscaledValue. What it does to a number is
        /// decided by those value methods.
        /// </summary>
        [XmlAttribute]
        [Category("Device Interface")]
        [DefaultValue(0)]
        public virtual int Scale
        {
            get;
            set;
        }

        /// <summary>
        /// Changed by SetActive together with all child items. It is backed by m_Active, which
        /// starts as true from both its initializer and the constructor.
        /// </summary>
        [XmlAttribute]
        [Category("Device Interface")]
        [DefaultValue(true)]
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
        /// Source id, -1 when unset through both the field initializer and the DefaultValue.
        /// SourceId below exposes the same field read-only.
        /// </summary>
        [XmlAttribute]
        [Category("Device Interface")]
        [DefaultValue(-1)]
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

        /// <summary>
        /// Not written to XML directly. The code is persisted through
        /// SupportedModbusFunctionCodesString, which reads and writes CodeToSave on the same
        /// struct. The editor type is named by string and is resolved when the property grid opens
        /// it.
        /// </summary>
        [XmlIgnore]
        [Category("Device Interface")]
        [DefaultValue(ModbusFunctionCodes.None)]
        [Editor("Siemens.Automation.PMC.Business.Properties.ModbusFunctionCodeTypeEditor", typeof(UITypeEditor))]
        public ModbusFunctionCodes SupportedModbusFunctionCode
        {
            get { return m_ModbusCodeStruct.Code; }
            set { m_ModbusCodeStruct.Code = value; }
        }

        /// <summary>
        /// The parameter that goes with the chosen function code. Unlike the code itself, it is
        /// serialized directly as an attribute.
        /// </summary>
        [Category("Device Interface")]
        [XmlAttribute]
        [DefaultValue(0)]
        public UInt16 ModbusFunctionCodeParameter
        {
            get { return m_ModbusCodeStruct.ModbusCodeParameter; }
            set { m_ModbusCodeStruct.ModbusCodeParameter = value; }
        }

        /// <summary>
        /// Persisted form of the function code, hidden from the property grid. This is the member
        /// that carries the code through XML.
        /// </summary>
        [XmlAttribute]
        [Browsable(false)]
        [DefaultValue("")]
        public string SupportedModbusFunctionCodesString
        {
            get { return m_ModbusCodeStruct.CodeToSave; }
            set
            {
                m_ModbusCodeStruct.CodeToSave = value;
            }
        }

        /// <summary>
        /// Read-only access to the whole function code struct for callers that need more than the
        /// code and its parameter.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public ModbusFunctionCodesStruct SupportedModbusFunctions
        {
            get { return m_ModbusCodeStruct; }
        }

        /// <summary>
        /// First register of the value on MODBUS, also exposed through IRegisterAddress.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(0)]
        [Category("MODBUS Interface")]
        public virtual ushort RegisterAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Second register address, default 0; nothing in this class reads it.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(0)]
        [Category("MODBUS Interface")]
        public virtual ushort RegisterAddress2
        {
            get;
            set;
        }

        /// <summary>
        /// Number of 16-bit registers the value spans. The transport conversions use it to choose
        /// 16-bit or 32-bit encodings, and ByteCount doubles it. With no DefaultValue, it is always
        /// written to XML.
        /// </summary>
        [XmlAttribute]
        [Category("MODBUS Interface")]
        public virtual ushort RegisterCount
        {
            get;
            set;
        }

        /// <summary>
        /// Fixed at -1 here; virtual so derived types can report a real address.
        /// </summary>
        [XmlIgnore]
        public virtual int ModbusAddress
        {
            get
            {
                return -1;
            }
        }

        /// <summary>
        /// Fixed at 0xFFFF, the largest ushort, here; derived types can override it.
        /// </summary>
        [XmlIgnore]
        public virtual ushort PreSelectorAddress
        {
            get
            {
                return 0xFFFF;
            }
        }

        /// <summary>
        /// Selector id, serialized; PreSelectorId returns it unchanged unless overridden.
        /// </summary>
        [XmlAttribute]
        [Category("Device Interface")]
        public virtual ushort SelectorId
        {
            get;
            set;
        }

        /// <summary>
        /// Falls back to SelectorId; virtual so derived types can supply a different id.
        /// </summary>
        [XmlIgnore]
        public virtual ushort PreSelectorId
        {
            get
            {
                return SelectorId;
            }
        }

        /// <summary>
        /// Read-only alias of SourceID. It is excluded from XML so the same field is not written
        /// twice.
        /// </summary>
        [XmlIgnore]
        public int SourceId
        {
            get
            {
                return m_SourceID;
            }
        }

        /// <summary>
        /// URL used to read the value over HTTP; starts empty from the constructor.
        /// </summary>
        [XmlAttribute]
        [Category("HTTP properties")]
        [DefaultValue("")]
        public string HttpReadUrl
        {
            get;
            set;
        }

        /// <summary>
        /// URL used to write the value over HTTP, kept in m_HttpWriteUrl.
        /// </summary>
        [XmlAttribute]
        [Category("HTTP properties")]
        [DefaultValue("")]
        public string HttpWriteUrl
        {
            get
            {
                return m_HttpWriteUrl;
            }
            set
            {
                m_HttpWriteUrl = value;
            }
        }

        /// <summary>
        /// Path of the value inside the HTTP response; starts empty from the constructor.
        /// </summary>
        [XmlAttribute]
        [Category("HTTP properties")]
        [DefaultValue("")]
        public string HttpPropertyPath
        {
            get;
            set;
        }

        /// <summary>
        /// Step size for the parameter set, default 1 from the constructor.
        /// </summary>
        [XmlAttribute]
        [Category("Parameter Set")]
        [DefaultValue(1)]
        public virtual float Step
        {
            get
            {
                return m_Step;
            }
            set
            {
                m_Step = value;
            }
        }

        /// <summary>
        /// PROFIBUS data set number holding the value.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(0)]
        [Category("PROFIBUS Interface")]
        public virtual ushort DataSet
        {
            get;
            set;
        }

        /// <summary>
        /// Position of the value inside its PROFIBUS data set.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(0)]
        [Category("PROFIBUS Interface")]
        public virtual ushort Offset
        {
            get;
            set;
        }

        /// <summary>
        /// Derived from RegisterCount at two bytes per register: 2 registers give 4 bytes. The
        /// product is cast to ushort, so a count above 32767 wraps.
        /// </summary>
        [XmlIgnore]
        [Category("PROFIBUS Interface")]
        public virtual ushort ByteCount
        {
            get
            { return (ushort)(RegisterCount * 2); }
        }

        /// <summary>
        /// Whether the value may be sent to the device.
        /// </summary>
        [XmlAttribute]
        [Category("Device Interface")]
        public virtual bool CanSend
        {
            get;
            set;
        }

        /// <summary>
        /// Whether the value may be received from the device.
        /// </summary>
        [XmlAttribute]
        [Category("Device Interface")]
        public virtual bool CanReceive
        {
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Backing field of Active. Its initializer and the constructor both set it to true, and it
        /// is protected so derived types can read it directly.
        /// </summary>
        protected bool m_Active = true;
        /// <summary>
        /// Backing field of SourceID and SourceId; -1 means no source.
        /// </summary>
        private int m_SourceID = -1;

        /// <summary>
        /// The new GUID becomes both ID and m_Name, so each new item's resource keys are unique. If
        /// the factory returns a parameter set, two empty resources are added, keyed name + "_Text"
        /// and name + "_Description". When the factory returns null, the item is returned without
        /// resources.
        /// </summary>
        public static DeviceProperty NewItem()
        {
            DeviceProperty prop = new DeviceProperty()
            {
                ID = System.Guid.NewGuid()
            };
            prop.m_Name = prop.ID.ToString();
            prop.Visible = true;
            prop.ParameterSet = ParameterSet.GetFactory();

            if (prop.ParameterSet != null)
            {
                prop.ParameterSet.AddResource(prop.m_Name + "_Text", "");
                prop.ParameterSet.AddResource(prop.m_Name + "_Description", "");
            }

            return prop;
        }

        /// <summary>
        /// The definition holds no register values of its own, so it matches none; links override this.
        /// </summary>
        public virtual bool CompareTo(ushort[] toBeCompared)
        {
            return false;
        }

        /// <summary>
        /// Compares two register arrays element by element and returns false at the first length or
        /// value difference. For example, [1,2] and [1,3] fail at index 1. Two empty arrays are
        /// equal, and a null array throws when its Length is read.
        /// </summary>
        internal static bool CompareTo(ushort[] toBeCompared, ushort[] toCompareWith)
        {
            if (toCompareWith.Length != toBeCompared.Length)
            {
                return false;
            }

            for (int i = 0; i < toCompareWith.Length; i++)
            {
                if (toCompareWith[i] != toBeCompared[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets this property's own flag first, then passes the same flag to every child item in
        /// Items.
        /// </summary>
        public override void SetActive(bool active)
        {
            Active = active;
            foreach (ParameterSetItem item in Items)
            {
                item.SetActive(active);
            }
        }

        /// <summary>
        /// Parses text received over HTTP into the property according to its Format. Parse errors
        /// surface as the framework's parse exceptions. Any format other than the four listed
        /// throws a plain Exception naming the format.
        /// </summary>
        internal static void HttpStringToValue(IDeviceProperty property, string value)
        {
            switch (property.Format)
            { 
                case PropertyFormat.Text:
                    property.SetValue(value);
                    break;
                case PropertyFormat.Float:
                    // Invariant culture makes "1.5" parse the same on every machine locale.
                    property.SetValue(float.Parse(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                    break;
                case PropertyFormat.Unsigned:
                    // A negative or too-large number throws OverflowException.
                    property.SetValue(uint.Parse(value));
                    break;
                case PropertyFormat.Bool:
                    // bool.Parse accepts "True" or "false" in any letter case and throws on
                    // anything else.
                    property.SetValue(bool.Parse(value));
                    break;
                default:
                    throw new Exception("Not expected format: " + property.Format);
            }
        }

        /// <summary>
        /// Encodes the property's Value into register words for writing. RegisterCount picks the
        /// width for integer-like formats, and the device encodes the device-specific formats.
        /// Unsupported counts and unimplemented formats throw. The method returns null for a format
        /// with no case here, and also when an IP check fails after its warning is shown.
        /// </summary>
        internal static ushort[] GetTransportValue(Device device, IDeviceProperty deviceProperty)
        {
            switch (deviceProperty.Format)
            {
                case PropertyFormat.None:
                    throw new NotSupportedException();

                #region String Format

                // MaxValue acts as the maximum text length. An invalid value is passed as null
                // text, leaving the empty case to the converter.
                case PropertyFormat.Text:
                case PropertyFormat.MLFB:
                case PropertyFormat.Text_NonEmpty:
                    return TextToTransportValue(deviceProperty.Value.IsValueValid ? deviceProperty.Value.ToString() : null,
                        (int)deviceProperty.MaxValue);

                case PropertyFormat.Text3WL:
                case PropertyFormat.TextTD400:
                case PropertyFormat.TextASCII:
                    // The ASCII variants need a valid value; an invalid one throws
                    // NotImplementedException instead of sending null.
                    if (deviceProperty.Value.IsValueValid)
                    {
                        return TextASCIIToTransportValue(deviceProperty.Value.ToString(), (int)deviceProperty.MaxValue);
                    }
                    else
                    {
                        throw new NotImplementedException();
                    }
                #endregion // String Format
                #region Boolean Format

                // True is encoded as 1 and false as 0, in one 16-bit register or two registers as
                // a 32-bit value. Any other register count throws.
                case PropertyFormat.Bool:
                    if (deviceProperty.Value.ToBool())
                    {
                        switch (deviceProperty.RegisterCount)
                        {
                            case 1:
                                return TransportValueConverter.Int16ToTransportValue(1);
                            case 2:
                                return TransportValueConverter.Int32ToTransportValue(1);
                            default:
                                throw new NotSupportedException();
                        }
                    }
                    else
                    {
                        switch (deviceProperty.RegisterCount)
                        {
                            case 1:
                                return TransportValueConverter.Int16ToTransportValue(0);
                            case 2:
                                return TransportValueConverter.Int32ToTransportValue(0);
                            default:
                                throw new NotSupportedException();
                        }
                    }
                #endregion // Boolean Format
                #region Signed Format

                // One register carries a scaled 16-bit value. Two or four registers both use the
                // 32-bit encoding, so a four-register property still gets the Int32 converter's
                // output.
                case PropertyFormat.Integer:
                case PropertyFormat.Integer32:
                    switch (deviceProperty.RegisterCount)
                    {
                        case 1:
                            return TransportValueConverter.Int16ToTransportValue(deviceProperty.Value.ToShortScaled(deviceProperty.Scale));
                        case 2:
                        case 4:
                            return TransportValueConverter.Int32ToTransportValue(deviceProperty.Value.ToIntScaled(deviceProperty.Scale));
                        default:
                            throw new NotSupportedException();
                    }
                // Same as Integer but uses the byte-swapped converters, and only one or two
                // registers are accepted.
                case PropertyFormat.Integer_:
                    switch (deviceProperty.RegisterCount)
                    {
                        case 1:
                            return TransportValueConverter.Int16ToTransportValue_BytesSwaped(deviceProperty.Value.ToShortScaled(deviceProperty.Scale));
                        case 2:
                            return TransportValueConverter.Int32ToTransportValue_BytesSwaped(deviceProperty.Value.ToIntScaled(deviceProperty.Scale));
                        default:
                            throw new NotSupportedException();
                    }

                    #endregion // Signed Format
                #region Unsigned Format

                // Unsigned scaled values in one register (16-bit) or two registers (32-bit).
                case PropertyFormat.Unsigned:
                case PropertyFormat.Sentron3WL10CustomTrigger:
                    switch (deviceProperty.RegisterCount)
                    {
                        case 1:
                            return TransportValueConverter.UInt16ToTransportValue(deviceProperty.Value.ToUShortScaled(deviceProperty.Scale));
                        case 2:
                            return TransportValueConverter.UInt32ToTransportValue(deviceProperty.Value.ToUIntScaled(deviceProperty.Scale));
                        default:
                            throw new NotSupportedException();
                    }

                // Negates the scaled signed value before the unsigned cast. A value of 5 in one
                // register becomes -5, and the unchecked cast to UInt16 gives 65531.
                case PropertyFormat.Unsigned_Minus:
                    {
                        switch (deviceProperty.RegisterCount)
                        {
                            case 1:
                                return TransportValueConverter.UInt16ToTransportValue((UInt16)(deviceProperty.Value.ToShortScaled(deviceProperty.Scale) * -1));
                            case 2:
                                return TransportValueConverter.UInt32ToTransportValue((UInt32)(deviceProperty.Value.ToIntScaled(deviceProperty.Scale) * -1));
                            default:
                                throw new NotSupportedException();
                        }
                    }

                // Integer division by 100 drops the remainder: 1234 is sent as 12. Scale and
                // RegisterCount are not consulted.
                case PropertyFormat.Unsigned100:
                    return TransportValueConverter.UInt16ToTransportValue((UInt16)(deviceProperty.Value.ToInt() / 100));

                    #endregion // Unsigned Format
                #region Compound Format

                // Float goes through Scale; Double below is sent unscaled.
                case PropertyFormat.Float:
                    return TransportValueConverter.FloatToTransportValue(deviceProperty.Value.ToFloatScaled(deviceProperty.Scale));

                case PropertyFormat.Double:
                    return TransportValueConverter.DoubleToTransportValue(deviceProperty.Value.ToDouble());

                    #endregion // Compound Format

                #region Enumeration Format

                // Baud rate and bit settings encodings come from the device, since they differ per
                // device type.
                case PropertyFormat.BaudRate:
                    return device.BaudrateToTransportValue(deviceProperty.Value.ToBaudRate());

                case PropertyFormat.BitSettings:
                    return device.BitSettingsToTransportValue(deviceProperty.Value.ToBitSettings());

                // The device maps the protocol enum to an integer, which is cast to short when it
                // must fit one register.
                case PropertyFormat.SerialProtocol:
                    switch (deviceProperty.RegisterCount)
                    {
                        case 1:
                            return TransportValueConverter.Int16ToTransportValue((short)device.SerialProtocolToInt(deviceProperty.Value.ToSerialProtocol()));
                        case 2:
                            return TransportValueConverter.Int32ToTransportValue(device.SerialProtocolToInt(deviceProperty.Value.ToSerialProtocol()));
                        default:
                            throw new NotSupportedException();
                    }
                // The stored integer is mapped by the device before encoding, in one or two
                // registers.
                case PropertyFormat.TcpProtocol:
                    switch (deviceProperty.RegisterCount)
                    {
                        case 1:
                            return TransportValueConverter.Int16ToTransportValue((short)device.TcpProtocolToInt(deviceProperty.Value.ToInt()));
                        case 2:
                            return TransportValueConverter.Int32ToTransportValue(device.TcpProtocolToInt(deviceProperty.Value.ToInt()));
                        default:
                            throw new NotSupportedException();
                    }
                    #endregion // Enumeration Format

                #region DateTime Format

                // Combines the date part of this value with the hour, minute and second of the
                // sibling time property. That property is found in device.ParameterSetProperties
                // under the name with "Date" replaced by "Time", for example "StartDate" to
                // "StartTime". Milliseconds are dropped. Without a sibling, the full DateTime of
                // this value is encoded.
                case PropertyFormat.Date:
                case PropertyFormat.Date_Ymd:
                    {
                        DateTime value = deviceProperty.Value.ToDateTime();
                        string timePropName = deviceProperty.Name.Replace("Date", "Time");
                        IProperty timeProperty = device.ParameterSetProperties.Get<IProperty>(timePropName);
                        if (timeProperty != null)
                        {
                            DateTime timeValue = timeProperty.Value.ToDateTime();
                            value = new DateTime(value.Year, value.Month, value.Day, timeValue.Hour, timeValue.Minute, timeValue.Second);
                        }

                        return TransportValueConverter.DateTimeToTransportValue(value);
                    }
                
                // Follows the same steps and uses the same DateTime converter as Date and
                // Date_Ymd.
                case PropertyFormat.Date_Ymdh_BCD:
                    {
                        DateTime value = deviceProperty.Value.ToDateTime();
                        string timePropName = deviceProperty.Name.Replace("Date", "Time");
                        IProperty timeProperty = device.ParameterSetProperties.Get<IProperty>(timePropName);
                        if (timeProperty != null)
                        {
                            DateTime timeValue = timeProperty.Value.ToDateTime();
                            value = new DateTime(value.Year, value.Month, value.Day, timeValue.Hour, timeValue.Minute, timeValue.Second);
                        }

                        return TransportValueConverter.DateTimeToTransportValue(value);
                    }

                // A time is only ever sent as part of its paired date property, so encoding it
                // alone is refused.
                case PropertyFormat.Time:
                    throw new NotSupportedException("Get transport value in time format is not supported, used together with date only");

                // Timestamps use the device's own DateTime encoding.
                case PropertyFormat.Timestamp:
                    return device.DateTimeToTransportValue(deviceProperty.Value.ToDateTime());

                #endregion // DateTime Format

                #region Version Format

                case PropertyFormat.FWVersion3WL:
                    throw new NotImplementedException();

                case PropertyFormat.Version:
                    throw new NotImplementedException();

                #endregion // Version Format

                #region Communication Format

                // Convert.ToInt16 rounds the double to the nearest integer, ties to even, and
                // throws OverflowException outside the Int16 range.
                case PropertyFormat.Manufacturer:
                    return TransportValueConverter.Int16ToTransportValue(Convert.ToInt16(deviceProperty.Value.ToDouble()));

                case PropertyFormat.ProfileIdentifier:
                    throw new NotImplementedException();

                case PropertyFormat.ProfileSpecificType:
                    throw new NotImplementedException();

                #endregion // Communication Format

                #region IP Format

                // Converts the address and checks the string form with IPAddressValidator. On
                // success the converted words are returned. Otherwise a warning box is shown and
                // the break leads to the final null return.
                case PropertyFormat.IPAddress:
                    if (IPAddressValidator.ValidIp(TransportValueConverter.IPAddressToTransportValue(deviceProperty.Value.ToIPAddress().ToString()).ToString()))
                    { return TransportValueConverter.IPAddressToTransportValue(deviceProperty.Value.ToIPAddress().ToString()); }
                    FeedbackHandler.Show(Resource.ErrorMsgInvalidIP, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                    break;

                // Same check and fallback as IPAddress, using the straight-format converter.
                case PropertyFormat.IPAddressStraightFormat:
                    if (IPAddressValidator.ValidIp(TransportValueConverter.IPAddressStraightFormatToTransportValue(deviceProperty.Value.ToIPAddress().ToString()).ToString()))
                    { return TransportValueConverter.IPAddressStraightFormatToTransportValue(deviceProperty.Value.ToIPAddress().ToString()); }
                    FeedbackHandler.Show(Resource.ErrorMsgInvalidIP, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                    break;

                // Same check and fallback, with the address encoded as reversed text.
                case PropertyFormat.StringIPAddress:
                    if (IPAddressValidator.ValidIp(TransportValueConverter.TextToTransportValueRevesre(deviceProperty.Value.ToIPAddress().ToString()).ToString()))
                    { return TransportValueConverter.TextToTransportValueRevesre(deviceProperty.Value.ToIPAddress().ToString()); }
                    FeedbackHandler.Show(Resource.ErrorMsgInvalidIP, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                    break;

                // MAC addresses are converted from their string form without a validity check.
                case PropertyFormat.MACAddress:
                    return TransportValueConverter.MACAddressToTransportValue(deviceProperty.Value.ToString());

                case PropertyFormat.MACAddressStraightFormat:
                    return TransportValueConverter.MACAddressStraightFormatToTransportValue(deviceProperty.Value.ToString());

                #endregion // IP Format

                #region Advanced Format

                // SnG timestamps and binary byte arrays each have a dedicated converter.
                case PropertyFormat.SnGTimestamp:
                    return TransportValueConverter.SnGTimestampToTransportValue(deviceProperty.Value.ToSnGTimestamp());

                case PropertyFormat.Binary:
                    return TransportValueConverter.CrumbsToTransportValue(deviceProperty.Value.ToByteArray());

                #endregion // Advanced Format
            }

            // Reached for formats with no case above, such as Compound or EpochDateTime, and after
            // a failed IP validation. Callers must be ready for null.
            return null;
        }

        /// <summary>
        /// Passes straight through to TransportValueConverter; maxLength comes from the property's
        /// MaxValue.
        /// </summary>
        private static ushort[] TextToTransportValue(string text, int maxLength)
        {
            return TransportValueConverter.TextToTransportValue(text, maxLength);
        }

        /// <summary>
        /// ASCII counterpart of TextToTransportValue, also a direct pass-through.
        /// </summary>
        private static ushort[] TextASCIIToTransportValue(string text, int maxLength)
        {
            return TransportValueConverter.TextASCIIToTransportValue(text, maxLength);
        }

        /// <summary>
        /// Decodes received words into deviceProperty.Value, the reverse of GetTransportValue.
        /// Formats carried as raw register numbers go through SetUnscaledValue with Scale; the
        /// others use SetValue. Some formats are only decoded and have no encoding case, for
        /// example Compound, EpochDateTime, Unsigned650 and FWVersionBCM. A format with no case
        /// here is ignored without error.
        /// </summary>
        internal static void SetTransportValue(Device device, IDeviceProperty deviceProperty, ushort[] value)
        {
            switch (deviceProperty.Format)
            {
                case PropertyFormat.None:
                    throw new NotSupportedException();

                #region String Format

                case PropertyFormat.Text:
                case PropertyFormat.MLFB:
                case PropertyFormat.Text_NonEmpty:
                    // Decodes at most MaxValue characters.
                    deviceProperty.Value.SetValue(TransportValueConverter.TransportValueToText(value, (int)deviceProperty.MaxValue),
                        deviceProperty.Scale);
                    break;

                case PropertyFormat.Text3WL:
                case PropertyFormat.TextTD400:
                case PropertyFormat.TextASCII:
                    deviceProperty.Value.SetValue(
                        TransportValueConverter.TransportValueToTextASCII(value, (int)deviceProperty.MaxValue),
                        deviceProperty.Scale);
                    break;

                // Each register supplies two bytes, B1 first and then B0. Each nonzero byte
                // becomes its character followed by '.', and byte 10 becomes a space. A zero byte
                // ends decoding early. The loop reads up to MaxValue/2 registers rounded up, so
                // MaxValue 7 reads four registers. If B1 holds '4' and B0 holds '1', that register
                // adds "4.1.".
                case PropertyFormat.FWVersion3WL:
                    {
                        // short transform
                        ushort[] shortArray = value;

                        System.Text.StringBuilder stringRes = new System.Text.StringBuilder((int)deviceProperty.MaxValue);
                        TransportValueConverter.Union c = default(TransportValueConverter.Union);


                        for (int b = 0; b < deviceProperty.MaxValue / 2f; b++)
                        {
                            c.UShort = shortArray[b];
                            if (c.B1 == 0)
                            {
                                break;
                            }
                            if (c.B1 == 10)
                            {
                                stringRes.Append(' ');
                            }
                            else
                            {
                                stringRes.Append(Convert.ToChar(c.B1));
                            }
                            stringRes.Append('.');

                            if (c.B0 == 0)
                            {
                                break;
                            }
                            if (c.B0 == 10)
                            {
                                stringRes.Append(' ');
                            }
                            else
                            {
                                stringRes.Append(Convert.ToChar(c.B0));
                            }
                            stringRes.Append('.');
                        }

                        // When the string reaches eight characters, only the character at index 7
                        // is removed. With four characters decoded, "a.b.c.d." becomes "a.b.c.d".
                        if (stringRes.Length >= 8)
                            stringRes.Remove(7, 1);//Result is V4.1.0.0 - we should remove extra '.'

                        deviceProperty.Value.SetValue(stringRes.ToString(), deviceProperty.Scale);
                    }
                    break;

                #endregion

                #region Boolean Format

                // Any nonzero register value reads as true; one or two registers are supported.
                case PropertyFormat.Bool:
                    switch (deviceProperty.RegisterCount)
                    {
                        case 1:
                            deviceProperty.Value.SetValue(
                                TransportValueConverter.TransportValueToInt16(value) != 0,
                                deviceProperty.Scale);
                            break;

                        case 2:
                            deviceProperty.Value.SetValue(
                                TransportValueConverter.TransportValueToInt32(value) != 0, deviceProperty.Scale);
                            break;
                        default:
                            throw new NotSupportedException();
                    }
                    break;

                #endregion

                #region Signed Format

                // Raw signed words from one register (16-bit) or two or four registers (32-bit),
                // matching the widths used when encoding.
                case PropertyFormat.Integer:
                case PropertyFormat.Integer32:
                    switch (deviceProperty.RegisterCount)
                    {
                        case 1:
                            deviceProperty.Value.SetUnscaledValue(
                                TransportValueConverter.TransportValueToInt16(value),
                                deviceProperty.Scale);
                            break;
                        case 2:
                        case 4:
                            deviceProperty.Value.SetUnscaledValue(
                                TransportValueConverter.TransportValueToInt32(value),
                                deviceProperty.Scale);
                            break;
                        default:
                            throw new NotSupportedException();
                    }
                    break;
                // Byte-swapped decoding, one or two registers only.
                case PropertyFormat.Integer_:
                    switch (deviceProperty.RegisterCount)
                    {
                        case 1:
                            deviceProperty.Value.SetUnscaledValue(
                                TransportValueConverter.TransportValueToInt16_BytesSwaped(value),
                                deviceProperty.Scale);
                            break;
                        case 2:
                            deviceProperty.Value.SetUnscaledValue(
                                TransportValueConverter.TransportValueToInt32_BytesSwaped(value),
                                deviceProperty.Scale);
                            break;
                        default:
                            throw new NotSupportedException();
                    }
                    break;

                #endregion

                #region Unsigned Format

                // Raw unsigned 16-bit or 32-bit words, with scaling left to SetUnscaledValue.
                case PropertyFormat.Unsigned:
                case PropertyFormat.Sentron3WL10CustomTrigger:
                    switch (deviceProperty.RegisterCount)
                    {
                        case 1:
                            deviceProperty.Value.SetUnscaledValue(
                                TransportValueConverter.TransportValueToUInt16(value),
                                deviceProperty.Scale);
                            break;
                        case 2:
                            deviceProperty.Value.SetUnscaledValue(
                                TransportValueConverter.TransportValueToUInt32(value),
                                deviceProperty.Scale);
                            break;
                        default:
                            throw new NotSupportedException();
                    }
                    break;
                // Only a two-register byte-swapped 32-bit value is accepted; any other count
                // throws.
                case PropertyFormat.UnsignedStraightFormat:
                    switch (deviceProperty.RegisterCount)
                    {
                        case 2:
                            deviceProperty.Value.SetUnscaledValue(
                                TransportValueConverter.TransportValueToUInt32_BytesSwaped(value),
                                deviceProperty.Scale);
                            break;
                        default:
                            throw new NotSupportedException();
                    }
                    break;

                // One register divided by 650 as a float: 1300 becomes 2.0.
                case PropertyFormat.Unsigned650:
                    switch (deviceProperty.RegisterCount)
                    {
                        case 1:
                            deviceProperty.Value.SetUnscaledValue(
                                TransportValueConverter.TransportValueToUInt16(value) / 650f,
                                deviceProperty.Scale);
                            break;
                        default:
                            throw new NotSupportedException();
                    }
                    break;

                // Negates the raw register value: 5 becomes -5. Multiplying a UInt32 by -1
                // produces a long, so the 32-bit case cannot overflow.
                case PropertyFormat.Unsigned_Minus:
                    switch (deviceProperty.RegisterCount)
                    {
                        case 1:
                            deviceProperty.Value.SetUnscaledValue(
                                TransportValueConverter.TransportValueToUInt16(value) * -1,
                                deviceProperty.Scale);
                            break;
                        case 2:
                            deviceProperty.Value.SetUnscaledValue(
                                TransportValueConverter.TransportValueToUInt32(value) * -1,
                                deviceProperty.Scale);
                            break;
                        default:
                            throw new NotSupportedException();
                    }
                    break;

                // Multiplies by 100, undoing the encoder's division: 12 becomes 1200. Any
                // remainder lost on the way out is not recovered.
                case PropertyFormat.Unsigned100:
                    deviceProperty.Value.SetUnscaledValue(
                        TransportValueConverter.TransportValueToUInt16(value) * 100,
                        deviceProperty.Scale);
                    break;

                #endregion

                #region Compound Format

                // The decimal precision comes from the property's own settings and is passed to
                // the float decoding.
                case PropertyFormat.Float:
                    {
                        int precision = Siemens.Automation.PMC.Business.Properties.IPropertyExtensions.GetPrecisionForFloat(deviceProperty);
                        deviceProperty.Value.SetUnscaledValue(TransportValueConverter.TransportValueToFloat(value, precision), deviceProperty.Scale);
                    }
                    break;

                // Double is stored with SetValue, unlike Float, which goes through
                // SetUnscaledValue.
                case PropertyFormat.Double:
                    deviceProperty.Value.SetValue(TransportValueConverter.TransportValueToDouble(value), deviceProperty.Scale);
                    break;

                #endregion

                #region Enumeration Format

                // The device turns words back into its baud rate and bit settings values.
                case PropertyFormat.BaudRate:
                    deviceProperty.Value.SetValue(device.BaudrateFromTransportValue(value), deviceProperty.Scale);
                    break;

                case PropertyFormat.BitSettings:
                    deviceProperty.Value.SetValue(device.BitSettingsFromTransportValue(value), deviceProperty.Scale);
                    break;

                // The device maps the integer back to a protocol value, read from one or two
                // registers.
                case PropertyFormat.SerialProtocol:
                    switch (deviceProperty.RegisterCount)
                    {
                        case 1:
                            deviceProperty.Value.SetUnscaledValue(
                                device.SerialProtocolFromInt(TransportValueConverter.TransportValueToInt16(value)),
                                deviceProperty.Scale);
                            break;
                        case 2:
                            deviceProperty.Value.SetUnscaledValue(
                                device.SerialProtocolFromInt(TransportValueConverter.TransportValueToInt32(value)),
                                deviceProperty.Scale);
                            break;
                        default:
                            throw new NotSupportedException();
                    }
                    break;
                // TCP protocol counterpart, also mapped by the device.
                case PropertyFormat.TcpProtocol:
                    switch (deviceProperty.RegisterCount)
                    {
                        case 1:
                            deviceProperty.Value.SetUnscaledValue(
                                device.TcpProtocolFromInt(TransportValueConverter.TransportValueToInt16(value)),
                                deviceProperty.Scale);
                            break;
                        case 2:
                            deviceProperty.Value.SetUnscaledValue(
                                device.TcpProtocolFromInt(TransportValueConverter.TransportValueToInt32(value)),
                                deviceProperty.Scale);
                            break;
                        default:
                            throw new NotSupportedException();
                    }
                    break;

                #endregion

                #region Compound Format

                // Stored as crumbs, using the same decoder as Binary.
                case PropertyFormat.Compound:
                    deviceProperty.Value.SetValue(TransportValueConverter.TransportValueToCrumbs(value),
                        deviceProperty.Scale);
                    break;

                #endregion

                #region DateTime Format

                // Stores the full decoded DateTime on the date property. It stores the same
                // DateTime on the sibling "Time" property, looked up in
                // deviceProperty.ParameterSetInstances, using that property's own scale.
                case PropertyFormat.Date:
                    {
                        DateTime dateTime = TransportValueConverter.TransportValueToDateTime(value);
                        deviceProperty.Value.SetValue(dateTime, deviceProperty.Scale);
                        string timePropName = deviceProperty.Name.Replace("Date", "Time");
                        IProperty timeProperty = deviceProperty.ParameterSetInstances.Get<IProperty>(timePropName);
                        if (timeProperty != null)
                        {
                            timeProperty.Value.SetValue(dateTime, timeProperty.GetScale());
                        }
                    }
                    break;

                // Stores only the date part on the date property. For the time, TimeOfDay's text,
                // for example "13:45:00", is parsed back to a DateTime, which normally carries the
                // current date. If parsing fails, datetime becomes DateTime.MinValue and that is
                // stored.
                case PropertyFormat.Date_Ymd:
                    {
                        DateTime datetime = TransportValueConverter.TransportValueToDateTime(value);
                        deviceProperty.Value.SetValue(datetime.Date, deviceProperty.Scale);
                        string timePropName = deviceProperty.Name.Replace("Date", "Time");
                        IProperty timeProperty = deviceProperty.ParameterSetInstances.Get<IProperty>(timePropName);
                        if (timeProperty != null)
                        {
                            System.DateTime.TryParse(datetime.TimeOfDay.ToString(), out datetime);
                            timeProperty.Value.SetValue(datetime, timeProperty.GetScale());
                        }
                    }
                    break;

                // The epoch value is decoded and only its date part is kept.
                case PropertyFormat.EpochDateTime:
                    {
                        DateTime dateTime = TransportValueConverter.EpochToDatetime(value);
                        deviceProperty.Value.SetValue(dateTime.Date, deviceProperty.Scale);
                    }
                    break;

                // A time is only filled in through its paired date property.
                case PropertyFormat.Time:
                    throw new NotSupportedException("Set transport value in time format is not supported, used together with date only");

                // Timestamps use the device's own decoding.
                case PropertyFormat.Timestamp:
                    deviceProperty.Value.SetValue(device.TransportValueToDateTime(value), deviceProperty.Scale);
                    break;

                #endregion

                #region Version Format

                // Version strings are built by PmcVersion from the words.
                case PropertyFormat.Version:
                    deviceProperty.Value.SetValue(PmcVersion.GetPmcVersionString(value), deviceProperty.Scale);
                    break;

                #endregion

                #region Communication Format

                case PropertyFormat.Manufacturer:
                    deviceProperty.Value.SetValue(TransportValueConverter.TransportValueToInt16(value),
                        deviceProperty.Scale);
                    break;

                case PropertyFormat.ProfileIdentifier:
                    throw new NotImplementedException();

                case PropertyFormat.ProfileSpecificType:
                    throw new NotImplementedException();

                // FWFullVersion and FWVersion pass scale 0 instead of the property's Scale.
                case PropertyFormat.FWFullVersion:
                    deviceProperty.Value.SetValue(PmcVersion.GetFullVersionString(value), 0);
                    break;

                case PropertyFormat.FWVersion:
                    deviceProperty.Value.SetValue(PmcVersion.ConvertToVersionFormat(value), 0);
                    break;

                #endregion

                #region IP Format

                // Decodes the address and stores it only if its string form passes
                // IPAddressValidator. Otherwise a warning is shown and the previous value stays.
                case PropertyFormat.IPAddress:
                    if (IPAddressValidator.ValidIp(TransportValueConverter.TransportValueToIPAddress(value).ToString()))
                    { deviceProperty.Value.SetValue(TransportValueConverter.TransportValueToIPAddress(value), deviceProperty.Scale); }
                    else
                    FeedbackHandler.Show(Resource.ErrorMsgInvalidIP, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                    break;

                // Same check as IPAddress, using the straight-format decoder.
                case PropertyFormat.IPAddressStraightFormat:
                    if (IPAddressValidator.ValidIp(TransportValueConverter.TransportValueToIPAddressStraightFormat(value).ToString()))
                    { deviceProperty.Value.SetValue(TransportValueConverter.TransportValueToIPAddressStraightFormat(value), deviceProperty.Scale); }
                    else
                    FeedbackHandler.Show(Resource.ErrorMsgInvalidIP, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                    break;

                case PropertyFormat.StringIPAddress:
                    // The whole array length is the maximum text length, so every received word is
                    // decoded before validation.
                    if (IPAddressValidator.ValidIp(TransportValueConverter.TransportValueToTextReverse(value, value.Length).ToString()))
                    { deviceProperty.Value.SetValue(TransportValueConverter.TransportValueToTextReverse(value, value.Length), deviceProperty.Scale); }
                    else
                    FeedbackHandler.Show(Resource.ErrorMsgInvalidIP, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                    break;

                // MAC addresses are stored without validation, in normal, straight or text layout.
                case PropertyFormat.MACAddress:
                    deviceProperty.Value.SetValue(TransportValueConverter.TransportValueToMACAddress(value), deviceProperty.Scale);
                    break;

                case PropertyFormat.MACAddressStraightFormat:
                    deviceProperty.Value.SetValue(TransportValueConverter.TransportValueToMACAddressStraightFormat(value), deviceProperty.Scale);
                    break;

                case PropertyFormat.StringMACAddress:
                    deviceProperty.Value.SetValue(TransportValueConverter.TransportValueToMACAddressText(value), deviceProperty.Scale);
                    break;
                #endregion
                #region Advanced Format

                // SnG timestamps have their own decoder.
                case PropertyFormat.SnGTimestamp:
                    deviceProperty.Value.SetValue(TransportValueConverter.TransportValueToSnGTimestamp(value), deviceProperty.Scale);
                    break;

                case PropertyFormat.Binary:
                    deviceProperty.Value.SetValue(TransportValueConverter.TransportValueToCrumbs(value), deviceProperty.Scale);
                    break;
                // Reads only the first register, high byte as the first number and low byte as the
                // second: 0x0203 becomes "V2.3".
                case PropertyFormat.FWVersionBCM:
                    deviceProperty.Value.SetValue(string.Format("V{0}.{1}", value[0] >> 8, value[0] & 0xFF), deviceProperty.Scale);
                    break;
                // Decodes a timestamp packed into three bytes, using its dedicated converter.
                case PropertyFormat.TimestampOn3Bytes:
                    deviceProperty.Value.SetValue(TransportValueConverter.TransportValueToDateTime3Bytes(value), deviceProperty.Scale);
                    break;

                    #endregion
            }
        }

        #endregion
    }
}
