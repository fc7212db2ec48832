using System;
using System.Globalization;
using System.Linq;
using System.Net;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// The value of one property of a device, held in the form its format calls for: text,
    /// bool, number (as double, in display units), date and time, address, version and so on.
    /// The scale s of a property links display and device units: device value = value * 10^s.
    /// </summary>
    public class ParameterSetItemValueInstance : IParameterSetItemValue
    {
        private readonly IProperty m_Property;
        private readonly PropertyFormat m_Format;
        private object m_Value;

        public ParameterSetItemValueInstance()
        {
        }

        public ParameterSetItemValueInstance(IProperty property, PropertyFormat format, object value)
        {
            m_Property = property;
            m_Format = format;
            m_Value = value;
        }

        public bool IsNull
        {
            get { return m_Value == null; }
        }

        public bool IsValueValid
        {
            get { return m_Value != null && !(m_Value is double && double.IsNaN((double)m_Value)); }
        }

        public object Value
        {
            get { return m_Value; }
        }

        private enum Kind { Text, Bool, Number, DateTime, IPAddress, Version, SnGTimestamp, BaudRate, BitSettings, SerialProtocol, Binary, Color }

        private static Kind GetKind(PropertyFormat format)
        {
            switch (format)
            {
                case PropertyFormat.Bool:
                    return Kind.Bool;
                case PropertyFormat.Integer:
                case PropertyFormat.Float:
                case PropertyFormat.Compound:
                case PropertyFormat.Manufacturer:
                case PropertyFormat.ProfileIdentifier:
                case PropertyFormat.ProfileSpecificType:
                case PropertyFormat.ImSupportedData:
                case PropertyFormat.Unsigned:
                case PropertyFormat.Integer_:
                case PropertyFormat.TcpProtocol:
                case PropertyFormat.Unsigned100:
                case PropertyFormat.CompoundStraightFormat:
                case PropertyFormat.Unsigned_Minus:
                case PropertyFormat.UnsignedStraightFormat:
                case PropertyFormat.Unsigned650:
                case PropertyFormat.Sentron3WL10CustomTrigger:
                case PropertyFormat.Integer3WL10:
                case PropertyFormat.Integer16:
                case PropertyFormat.Integer32:
                case PropertyFormat.Double:
                    return Kind.Number;
                case PropertyFormat.Timestamp:
                case PropertyFormat.Date:
                case PropertyFormat.Time:
                case PropertyFormat.PACTimestamp:
                case PropertyFormat.Date_Ymd:
                case PropertyFormat.TimestampOn3Bytes:
                case PropertyFormat.Unsgined32RegistersSwappedTimeStamp3WL10:
                case PropertyFormat.Unsgined32RegistersSwappedTimeStamp:
                case PropertyFormat.Date_Ymdh_BCD:
                case PropertyFormat.EpochDateTime:
                    return Kind.DateTime;
                case PropertyFormat.IPAddress:
                case PropertyFormat.IPAddressStraightFormat:
                    return Kind.IPAddress;
                case PropertyFormat.Version:
                case PropertyFormat.FWVersion3WL:
                case PropertyFormat.FWVersion:
                case PropertyFormat.VersionCrumb:
                case PropertyFormat.FWVersionBCM:
                case PropertyFormat.Version_Bytes:
                case PropertyFormat.VersionBytes:
                case PropertyFormat.FWFullVersion:
                    return Kind.Version;
                case PropertyFormat.SnGTimestamp:
                    return Kind.SnGTimestamp;
                case PropertyFormat.BaudRate:
                    return Kind.BaudRate;
                case PropertyFormat.BitSettings:
                    return Kind.BitSettings;
                case PropertyFormat.SerialProtocol:
                    return Kind.SerialProtocol;
                case PropertyFormat.Binary:
                    return Kind.Binary;
                case PropertyFormat.Color:
                    return Kind.Color;
                default:
                    return Kind.Text;
            }
        }

        /// <summary>
        /// Turns a value of any of the accepted forms (text in the given culture, number, the
        /// typed value itself) into the form the format holds; null, empty or unreadable input
        /// gives null.
        /// </summary>
        public static object Convert(object value, PropertyFormat format, int scale, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            culture = culture ?? CultureInfo.InvariantCulture;
            string text = value as string;
            if (text != null && text.Length == 0 && GetKind(format) != Kind.Text)
            {
                return null;
            }
            try
            {
                switch (GetKind(format))
                {
                    case Kind.Bool:
                        if (value is bool) return value;
                        if (text != null)
                        {
                            bool b;
                            if (bool.TryParse(text, out b)) return b;
                            return double.Parse(text, culture) != 0;
                        }
                        return System.Convert.ToDouble(value, culture) != 0;
                    case Kind.Number:
                        if (text != null)
                        {
                            double d;
                            if (double.TryParse(text, NumberStyles.Float, culture, out d)) return d;
                            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) return (double)long.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                            return null;
                        }
                        if (value is bool) return (bool)value ? 1.0 : 0.0;
                        if (value is Enum) return (double)System.Convert.ToInt64(value, culture);
                        if (value is byte[]) return format == PropertyFormat.Compound || format == PropertyFormat.CompoundStraightFormat ? value : (object)((byte[])value).Aggregate(0.0, (n, b) => n * 256 + b);
                        if (value is float) return double.Parse(((float)value).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        return System.Convert.ToDouble(value, culture);
                    case Kind.DateTime:
                        if (value is DateTime) return value;
                        if (value is SnGTimestamp) return ((SnGTimestamp)value).ToDateTime();
                        return DateTime.Parse(text ?? value.ToString(), culture, DateTimeStyles.RoundtripKind);
                    case Kind.IPAddress:
                        if (value is IPAddress) return value;
                        return IPAddress.Parse(text ?? value.ToString());
                    case Kind.Version:
                        if (value is DeviceVersion) return value;
                        return new DeviceVersion(text ?? value.ToString());
                    case Kind.SnGTimestamp:
                        if (value is SnGTimestamp) return value;
                        if (value is DateTime) return new SnGTimestamp((DateTime)value);
                        return new SnGTimestamp(DateTime.Parse(text, culture, DateTimeStyles.RoundtripKind));
                    case Kind.BaudRate:
                        if (value is BaudRate) return value;
                        if (text != null) return BaudRate.FromStorageString(text);
                        return BaudRate.FromValue(System.Convert.ToInt32(value, culture));
                    case Kind.BitSettings:
                        if (value is Format) return value;
                        return Format.FromStorageString(text ?? value.ToString());
                    case Kind.SerialProtocol:
                        if (value is SerialProtocolType) return value;
                        if (text != null)
                        {
                            int protocol;
                            SerialProtocolType named;
                            return int.TryParse(text, out protocol) ? (SerialProtocolType)protocol : Enum.TryParse(text, out named) ? named : SerialProtocolTypeExtensions.FromDisplayName(text);
                        }
                        return (SerialProtocolType)System.Convert.ToInt32(value, culture);
                    case Kind.Binary:
                        if (value is byte[]) return value;
                        return System.Convert.FromBase64String(text ?? value.ToString());
                    case Kind.Color:
                        if (value is System.Drawing.Color) return value;
                        return System.Drawing.ColorTranslator.FromHtml(text ?? value.ToString());
                    default:
                        return value is IFormattable ? ((IFormattable)value).ToString(null, culture) : value.ToString();
                }
            }
            catch (FormatException)
            {
                return null;
            }
            catch (OverflowException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        public void Init(string parameter, int scale)
        {
            m_Value = Convert(parameter, m_Format, scale, CultureInfo.InvariantCulture);
        }

        public object FromString(string valueMember, int scale, CultureInfo currentCulture)
        {
            return Convert(valueMember, m_Format, scale, currentCulture);
        }

        public void SetDefault()
        {
            Set(m_Property == null ? null : Convert(m_Property.Default, m_Format, 0, CultureInfo.InvariantCulture));
        }

        public void SetDropDownValue(IDropDownListItem dropDownListItem, int scale)
        {
            Set(dropDownListItem == null ? null : Convert(dropDownListItem.ValueMember, m_Format, scale, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Takes a value in device units: numbers are divided by 10^scale.
        /// </summary>
        public void SetValue(object value, int scale)
        {
            object converted = Convert(value, m_Format, scale, CultureInfo.InvariantCulture);
            if (converted is double && scale != 0 && !(value is string))
            {
                converted = (double)converted / Math.Pow(10, scale);
            }
            Set(converted);
        }

        public void SetUnscaledValue(object value, int scale)
        {
            Set(Convert(value, m_Format, scale, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A changed value is told to the project of the property's device (views, consistency
        /// check, undo), with the value it had before, and to its handle (its communication
        /// parameters), unless the handle is being loaded.
        /// </summary>
        private void Set(object value)
        {
            var oldValue = new ParameterSetItemValueInstance(m_Property, m_Format, m_Value);
            m_Value = value;
            if (m_Property != null && m_Property.Device != null && !Equals(oldValue.m_Value, value))
            {
                m_Property.Device.Handle.GetNotificationProvider().FireItemValueChanged(m_Property.Device.Handle, m_Property, oldValue, this);
                if (m_Property.Device.Handle != null && !m_Property.Device.Handle.IsLoading) m_Property.Device.Handle.OnSetParameter(m_Property.Name, this);
            }
        }

        public string ToDisplayString()
        {
            if (m_Value == null)
            {
                return string.Empty;
            }
            if (m_Value is BaudRate) return ((BaudRate)m_Value).ToDisplayString();
            if (m_Value is Format) return ((Format)m_Value).ToDisplayString();
            if (m_Value is SerialProtocolType) return ((SerialProtocolType)m_Value).ToDisplayString();
            if (m_Value is byte[]) return BitConverter.ToString((byte[])m_Value);
            if (m_Value is bool) return (bool)m_Value ? "1" : "0";
            if (m_Value is System.Drawing.Color) return ((System.Drawing.Color)m_Value).Name;
            return m_Value is IFormattable ? ((IFormattable)m_Value).ToString(null, CultureInfo.CurrentCulture) : m_Value.ToString();
        }

        public override string ToString()
        {
            return ToDisplayString();
        }

        /// <summary>
        /// The invariant text that Init reads back.
        /// </summary>
        public string ToSaveString()
        {
            if (m_Value == null) return string.Empty;
            if (m_Value is DateTime) return ((DateTime)m_Value).ToString("o", CultureInfo.InvariantCulture);
            if (m_Value is SnGTimestamp) return ((SnGTimestamp)m_Value).ToDateTime().ToString("o", CultureInfo.InvariantCulture);
            if (m_Value is BaudRate) return ((BaudRate)m_Value).ToStorageString();
            if (m_Value is Format) return ((Format)m_Value).ToStorageString();
            if (m_Value is SerialProtocolType) return ((int)(SerialProtocolType)m_Value).ToString(CultureInfo.InvariantCulture);
            if (m_Value is byte[]) return System.Convert.ToBase64String((byte[])m_Value);
            if (m_Value is System.Drawing.Color) return System.Drawing.ColorTranslator.ToHtml((System.Drawing.Color)m_Value);
            if (m_Value is double) return ((double)m_Value).ToString("R", CultureInfo.InvariantCulture);
            return m_Value is IFormattable ? ((IFormattable)m_Value).ToString(null, CultureInfo.InvariantCulture) : m_Value.ToString();
        }

        private double ToNumber()
        {
            if (m_Value == null) return 0;
            if (m_Value is double) return (double)m_Value;
            if (m_Value is bool) return (bool)m_Value ? 1 : 0;
            if (m_Value is SerialProtocolType) return (int)(SerialProtocolType)m_Value;
            if (m_Value is byte[]) return ((byte[])m_Value).Aggregate(0.0, (n, b) => n * 256 + b);
            double d;
            return double.TryParse(ToSaveString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        private double ToNumberScaled(int scale)
        {
            return Math.Round(ToNumber() * Math.Pow(10, scale), 0);
        }

        public BaudRate ToBaudRate() { return m_Value is BaudRate ? (BaudRate)m_Value : BaudRate.FromValue((int)ToNumber()); }

        public Format ToBitSettings() { return m_Value is Format ? (Format)m_Value : Format.Empty; }

        public bool ToBool() { return ToNumber() != 0; }

        public byte ToByte() { return unchecked((byte)(long)ToNumber()); }

        public sbyte ToSByte() { return unchecked((sbyte)(long)ToNumber()); }

        public byte[] ToByteArray() { return m_Value as byte[] ?? new byte[0]; }

        public DateTime ToDateTime()
        {
            if (m_Value is DateTime) return (DateTime)m_Value;
            if (m_Value is SnGTimestamp) return ((SnGTimestamp)m_Value).ToDateTime();
            return DateTime.MinValue;
        }

        public double ToDouble() { return ToNumber(); }

        public float ToFloat() { return (float)ToNumber(); }

        public float ToFloatScaled(int scale) { return (float)(ToNumber() * Math.Pow(10, scale)); }

        public Guid ToGuid()
        {
            Guid guid;
            return Guid.TryParse(ToSaveString(), out guid) ? guid : Guid.Empty;
        }

        public IPAddress ToIPAddress()
        {
            if (m_Value is IPAddress) return (IPAddress)m_Value;
            IPAddress address;
            return IPAddress.TryParse(ToSaveString(), out address) ? address : IPAddress.None;
        }

        /// <summary>
        /// The six bytes of a MAC address written as hex pairs with '-' or ':' between them.
        /// </summary>
        public byte[] ToMACAddress()
        {
            string[] parts = ToSaveString().Split('-', ':');
            if (parts.Length != 6) return new byte[6];
            return parts.Select(x => byte.Parse(x, NumberStyles.HexNumber, CultureInfo.InvariantCulture)).ToArray();
        }

        public int ToInt() { return unchecked((int)(long)ToNumber()); }

        public int ToIntScaled(int scale) { return unchecked((int)(long)ToNumberScaled(scale)); }

        public uint ToUInt() { return unchecked((uint)(long)ToNumber()); }

        public uint ToUIntScaled(int scale) { return unchecked((uint)(long)ToNumberScaled(scale)); }

        public long ToLong() { return (long)ToNumber(); }

        public ulong ToULong() { return unchecked((ulong)(long)ToNumber()); }

        public short ToShortScaled(int scale) { return unchecked((short)(long)ToNumberScaled(scale)); }

        public ushort ToUShortScaled(int scale) { return unchecked((ushort)(long)ToNumberScaled(scale)); }

        public SerialProtocolType ToSerialProtocol() { return m_Value is SerialProtocolType ? (SerialProtocolType)m_Value : (SerialProtocolType)ToInt(); }

        public short ToShort() { return unchecked((short)(long)ToNumber()); }

        public ushort ToUShort() { return unchecked((ushort)(long)ToNumber()); }

        public SnGTimestamp ToSnGTimestamp()
        {
            if (m_Value is SnGTimestamp) return (SnGTimestamp)m_Value;
            if (m_Value is DateTime) return new SnGTimestamp((DateTime)m_Value);
            return SnGTimestamp.Empty;
        }

        public DeviceVersion ToVersion() { return m_Value is DeviceVersion ? (DeviceVersion)m_Value : DeviceVersion.Empty; }
    }
}
