/*
 * Formats for property values; a few members are given explicit numbers, and the members after
 * them count on from there.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    public enum PropertyFormat
    {
        None,
        Text,
        Bool,
        Integer,
        Float,
        Compound,
        /// <summary>
        /// Version is set to 7, so no member has the value 6; Manufacturer follows as 8 and so on,
        /// up to TcpProtocol at 33.
        /// </summary>
        Version = 7,
        Manufacturer,
        ProfileIdentifier,
        ProfileSpecificType,
        IPAddress,
        MACAddress,
        Color,
        Timestamp,
        Date,
        Time,
        BaudRate,
        BitSettings,
        ImVersion,
        ImSupportedData,
        Unsigned,
        Text3WL,
        FWVersion3WL,

        Integer_,
        Hex,
        SnGTimestamp,
        Binary,
        FWVersion,
        MLFB,
        SerialProtocol,
        StringIPAddress,
        StringMACAddress,
        TcpProtocol,
        /// <summary>
        /// PACTimestamp is fixed at 44, so no member has a value from 34 to 43, and VersionCrumb is
        /// 45; inserting a member before this point shifts values up to 33 only.
        /// </summary>
        PACTimestamp = 44,
        VersionCrumb,
        Date_Ymd,
        Unsigned100,
        FWVersionBCM,
        CompoundStraightFormat,
        IPAddressStraightFormat,
        MACAddressStraightFormat,
        TimestampOn3Bytes,
        Unsigned_Minus,
        UnsignedStraightFormat,
        Unsigned650,
        Sentron3WL10CustomTrigger,

        Unsgined32RegistersSwappedTimeStamp3WL10,

        Unsgined32RegistersSwappedTimeStamp,

        Integer3WL10,

        TextTD400,

        Date_Ymdh_BCD,

        Text_NonEmpty,

        Integer16,

        Integer32,
        Version_Bytes,
        VersionBytes,
        EpochDateTime,

        /// <summary>ASCII</summary>@en
        /// <summary>ASCII</summary>@de
        TextASCII,

        /// <summary>double</summary>@en
        /// <summary>double</summary>@de
        Double,

        /// <summary>FWFullVersion</summary>@en
        /// <summary>FWFullVersion</summary>@de
        FWFullVersion,

        Date2,
        ResultConstant,
    }
}
