/*
 * Holds one property value and converts it. The value is initialised from a string with a scale,
 * set from objects or dropdown items, and read back in many typed forms or as display and save
 * strings.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    using System;
    using System.Globalization;
    using System.Net;

    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Devices.UDC;

    public interface IParameterSetItemValue
    {
        /// <summary>
        /// Gets a value indicating whether the value is null.
        /// </summary>
        bool IsNull { get; }

        /// <summary>
        /// Gets a value indicating whether the value is valid.
        /// </summary>
        bool IsValueValid { get; }

        object Value { get; }

        /// <summary>
        /// Init and FromString both take text and a scale; FromString also takes a culture and
        /// returns an object.
        /// </summary>
        void Init(string parameter, int scale);

        object FromString(string valueMember, int scale, CultureInfo currentCulture);

        void SetDefault();

        void SetDropDownValue(IDropDownListItem dropDownListItem, int scale);

        /// <summary>
        /// SetValue and SetUnscaledValue both take a scale that defaults to 0.
        /// </summary>
        void SetValue(object value, int scale = 0);

        void SetUnscaledValue(object value, int scale = 0);

        string ToDisplayString();

        BaudRate ToBaudRate();

        Format ToBitSettings();

        bool ToBool();

        byte ToByte();

        sbyte ToSByte();

        byte[] ToByteArray();

        DateTime ToDateTime();

        double ToDouble();

        float ToFloat();

        /// <summary>
        /// The scaled conversions take the scale on each call instead of storing it.
        /// </summary>
        float ToFloatScaled(int scale);

        Guid ToGuid();

        IPAddress ToIPAddress();

        byte[] ToMACAddress();

        int ToInt();

        int ToIntScaled(int scale);

        uint ToUInt();

        uint ToUIntScaled(int scale);

        long ToLong();

        ulong ToULong();

        short ToShortScaled(int scale);

        ushort ToUShortScaled(int scale);

        SerialProtocolType ToSerialProtocol();

        short ToShort();

        ushort ToUShort();

        /// <summary>
        /// ToSaveString gives the stored text form, while ToDisplayString gives the text that is
        /// shown.
        /// </summary>
        string ToSaveString();

        SnGTimestamp ToSnGTimestamp();

        DeviceVersion ToVersion();
    }
}
