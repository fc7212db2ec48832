/*
 * Models one breaker-trip record of a device message log and presents it as a warning entry.
 * TripLogEntry parses the fixed head, then hands the selector byte to TripLogOptionalArea, which
 * reads only the parts whose selector bits are set, while TripLogOptionalAreaMCCBTripInfo and its
 * supplementary block read fixed-size pieces in turn. Each class has a GetBinary that writes its
 * fields back in parse order, and GetSize of the entry and of the area is measured from those
 * bytes, so parsing, sizing and CRC checking all depend on read and write order staying identical.
 * The Details property turns the reason, PS1 and the MCCB trip info into property grid rows with
 * fixed indexes.
 */
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils.Converter;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    /// <summary>
    /// Each method asks IsSet about one named TripLogSelector flag, so callers can test a selector
    /// bit by name.
    /// </summary>
    public static class TripLogSelectorExtensions
    {
        public static bool IsReferenceOIDSet(this TripLogSelector selector)
        {
            return selector.IsSet(TripLogSelector.ReferenceOID);
        }

        public static bool IsTimestampSet(this TripLogSelector selector)
        {
            return selector.IsSet(TripLogSelector.Timestamp);
        }

        public static bool IsMCCBTripInfoSet(this TripLogSelector selector)
        {
            return selector.IsSet(TripLogSelector.MCCBTripInfo);
        }

        public static bool IsTestTripSet(this TripLogSelector selector)
        {
            return selector.IsSet(TripLogSelector.TestTrip);
        }

        public static bool IsSupplementalEntrySet(this TripLogSelector selector)
        {
            return selector.IsSet(TripLogSelector.SupplementalEntry);
        }
    }

    /// <summary>
    /// Holds the selector-driven part of a trip record; an instance built with the parameterless
    /// constructor has no selector, so its output is decided from the field values instead.
    /// </summary>
    public class TripLogOptionalArea
    {
        /// <summary>
        /// Null unless the area was parsed with the MCCB trip info bit or a value was assigned;
        /// GetBinary and the Details rows depend on that.
        /// </summary>
        public TripLogOptionalAreaMCCBTripInfo               MCCBTripInfo       { get; set; }
        public Siemens.Automation.PMC.Business.Properties.SnGTimestamp Timestamp          { get; set; }
        public UInt32                                        ReferenceOID       { get; set; }
        /// <summary>
        /// Nullable so that a hand-built area, which has no selector, can be told apart from a
        /// parsed one.
        /// </summary>
        private TripLogSelector?                             m_Selector;

        public TripLogOptionalArea()
        {
        }

        /// <summary>
        /// Parses the optional area that follows the selector byte. Parts appear in a fixed order,
        /// MCCB trip info, then timestamp, then reference OID, and only when their selector bit is
        /// set, so the read order here must match the write order in GetBinary.
        /// </summary>
        public TripLogOptionalArea(TripLogSelector selector, byte[] content, int offset = 0)
            : this()
        {
            int currentOffset = offset;
            // Remembering the selector lets GetBinary reproduce exactly the parts that were read,
            // even when a parsed timestamp equals Empty or the reference OID is zero.
            m_Selector = selector;

            if (selector.IsMCCBTripInfoSet())
            {
                MCCBTripInfo = new TripLogOptionalAreaMCCBTripInfo(content, currentOffset);
                // MCCB trip info always takes 23 bytes: 2 for PS2, 1 for PS3 and 20 for ten UInt16
                // currents.
                currentOffset += MCCBTripInfo.GetSize();
            }

            if (selector.IsTimestampSet())
            {
                // The timestamp is read little-endian here and written little-endian in GetBinary,
                // so both must change together.
                Timestamp = new Business.Properties.SnGTimestamp(content, currentOffset, Endianess.LittleEndian);
                currentOffset += Timestamp.GetSize();
            }

            if (selector.IsReferenceOIDSet())
            {
                // Read as four bytes in BitConverter's machine order, unlike the two-byte OID at
                // the head of the entry.
                ReferenceOID = BitConverter.ToUInt32(content, currentOffset);
                currentOffset += 4;
            }
        }

        /// <summary>
        /// For a parsed area the timestamp and ReferenceOID follow the selector; otherwise an empty
        /// timestamp or a zero ReferenceOID is left out. A null MCCB trip info is always left out.
        /// </summary>
        public IEnumerable<byte> GetBinary()
        {
            // Starts from an empty sequence so each present part can be appended in wire order;
            // when no part is present the area contributes zero bytes.
            IEnumerable<byte> result = new byte[] {};

            // Written whenever it is non-null, whatever the selector; a parsed area without that
            // bit writes nothing here because the field was never assigned.
            if (MCCBTripInfo != null)
            {
                result = result.Concat(MCCBTripInfo.GetBinary());
            }

            // Example: a parsed area whose selector has the MCCB trip info and timestamp bits but
            // not the reference OID bit yields 23 bytes, then the timestamp bytes, and no OID
            // bytes.
            if (m_Selector.HasValue ? m_Selector.Value.IsTimestampSet() : Timestamp != Business.Properties.SnGTimestamp.Empty)
            {
                result = result.Concat(Timestamp.GetBinary(Endianess.LittleEndian));
            }

            if (m_Selector.HasValue ? m_Selector.Value.IsReferenceOIDSet() : ReferenceOID != 0)
            {
                // Four bytes in BitConverter's machine order, matching the BitConverter.ToUInt32
                // read in the constructor.
                result = result.Concat(BitConverter.GetBytes(ReferenceOID));
            }

            return result;
        }

        /// <summary>
        /// The size is measured by serializing the area, so it follows the presence
        /// rules in GetBinary.
        /// </summary>
        public int GetSize()
        {
            // Enumerates the whole concatenation on each call; the parsing TripLogEntry
            // constructor uses this value to find where the CRC starts.
            return GetBinary().Count();
        }
    }

    /// <summary>
    /// MCCB-specific trip data: PS2 is the delay setting, PS3 is the on/off flag for the extra
    /// setting, followed by the supplementary currents.
    /// </summary>
    public class TripLogOptionalAreaMCCBTripInfo
    {
        public UInt16                                                   PS2 { get; set; }
        public Byte                                                     PS3 { get; set; }
        public TripLogOptionalAreaMCCBTripInfoSupplementaryTripInfo     SupplementaryTripInfo { get; set; }

        /// <summary>
        /// Creates an empty supplementary block so GetBinary can always serialize it; PS2 and PS3
        /// stay zero.
        /// </summary>
        public TripLogOptionalAreaMCCBTripInfo()
        {
            SupplementaryTripInfo = new TripLogOptionalAreaMCCBTripInfoSupplementaryTripInfo();
        }

        /// <summary>
        /// Reads 3 fixed bytes, then hands the next 20 bytes at offset + 3 to the supplementary
        /// block.
        /// </summary>
        public TripLogOptionalAreaMCCBTripInfo(byte[] content, int offset = 0)
        {
            int currentOffset = offset;

            // Example: bytes F4 01 give PS2 = 500 on a little-endian machine, which Details shows
            // as 0.5 for every delay except MP_Tp.
            PS2 = BitConverter.ToUInt16(content, currentOffset);
            currentOffset += 2;

            PS3 = content[currentOffset];
            currentOffset += 1;

            // currentOffset is not advanced after this call; callers move past the block with
            // GetSize instead.
            SupplementaryTripInfo = new TripLogOptionalAreaMCCBTripInfoSupplementaryTripInfo(content, currentOffset);
        }

        public IEnumerable<byte> GetBinary()
        {
            // Writes PS2, PS3 and the 20 current bytes in constructor order, giving the 23 bytes
            // that GetSize reports.
            return BitConverter.GetBytes(PS2)
                .Concat(new[] {PS3})
                .Concat(SupplementaryTripInfo.GetBinary());
        }

        /// <summary>
        /// The size is fixed instead of measured: 2 + 1 + 10 * 2 = 23. It must be updated if any
        /// field is added or resized.
        /// </summary>
        public int GetSize()
        {
            return 23;
        }
    }

    /// <summary>
    /// Ten little-endian UInt16 currents, 20 bytes in all: five last RMS values (L1, L2, L3, N,
    /// GF), then five last peak values in the same order.
    /// </summary>
    public class TripLogOptionalAreaMCCBTripInfoSupplementaryTripInfo
    {
        /// <summary>
        /// Each current is a raw UInt16 that Details shows unscaled; this class does no unit
        /// conversion.
        /// </summary>
        public UInt16 CurrentL1LastRMS                      { get; set; }
        public UInt16 CurrentL2LastRMS                      { get; set; }
        public UInt16 CurrentL3LastRMS                      { get; set; }
        public UInt16 CurrentNLastRMS                       { get; set; }
        public UInt16 CurrentGFLastRMS                      { get; set; }
        public UInt16 CurrentL1LastPeakValue                { get; set; }
        public UInt16 CurrentL2LastPeakValue                { get; set; }
        public UInt16 CurrentL3LastPeakValue                { get; set; }
        public UInt16 CurrentNLastPeakValue                 { get; set; }
        public UInt16 CurrentGFLastPeakValue                { get; set; }

        /// <summary>
        /// Leaves all ten currents at zero, so a default block serializes as 20 zero bytes.
        /// </summary>
        public TripLogOptionalAreaMCCBTripInfoSupplementaryTripInfo()
        {
        }

        public TripLogOptionalAreaMCCBTripInfoSupplementaryTripInfo(byte[] content, int offset = 0)
        {
            // Each field advances by exactly 2 bytes, so reading spans offset to offset + 20, and
            // content must hold those bytes or BitConverter throws.
            int currentOffset = offset;

            CurrentL1LastRMS = BitConverter.ToUInt16(content, currentOffset);
            currentOffset += 2;

            CurrentL2LastRMS = BitConverter.ToUInt16(content, currentOffset);
            currentOffset += 2;

            CurrentL3LastRMS = BitConverter.ToUInt16(content, currentOffset);
            currentOffset += 2;

            CurrentNLastRMS = BitConverter.ToUInt16(content, currentOffset);
            currentOffset += 2;

            CurrentGFLastRMS = BitConverter.ToUInt16(content, currentOffset);
            currentOffset += 2;

            // Peak values start 10 bytes after offset, right after the five RMS values.
            CurrentL1LastPeakValue = BitConverter.ToUInt16(content, currentOffset);
            currentOffset += 2;

            CurrentL2LastPeakValue = BitConverter.ToUInt16(content, currentOffset);
            currentOffset += 2;

            CurrentL3LastPeakValue = BitConverter.ToUInt16(content, currentOffset);
            currentOffset += 2;

            CurrentNLastPeakValue = BitConverter.ToUInt16(content, currentOffset);
            currentOffset += 2;

            CurrentGFLastPeakValue = BitConverter.ToUInt16(content, currentOffset);
            currentOffset += 2;
        }

        /// <summary>
        /// Field order must match the constructor, or the CRC check over the re-serialized bytes
        /// fails.
        /// </summary>
        public IEnumerable<byte> GetBinary()
        {
            return BitConverter.GetBytes(CurrentL1LastRMS)
                .Concat(BitConverter.GetBytes(CurrentL2LastRMS))
                .Concat(BitConverter.GetBytes(CurrentL3LastRMS))
                .Concat(BitConverter.GetBytes(CurrentNLastRMS))
                .Concat(BitConverter.GetBytes(CurrentGFLastRMS))
                .Concat(BitConverter.GetBytes(CurrentL1LastPeakValue))
                .Concat(BitConverter.GetBytes(CurrentL2LastPeakValue))
                .Concat(BitConverter.GetBytes(CurrentL3LastPeakValue))
                .Concat(BitConverter.GetBytes(CurrentNLastPeakValue))
                .Concat(BitConverter.GetBytes(CurrentGFLastPeakValue));
        }
    }

    /// <summary>
    /// One trip-log record: OID (2), reason (1), temperature (1), PS1 (2), selector (1), an
    /// optional area, and a big-endian CRC16 (2). With every optional part present this is 9 + 23 +
    /// timestamp + 4 bytes.
    /// </summary>
    public class TripLogEntry : IMessageLogEntry
    {
        /// <summary>
        /// Kept apart from the public property so that assigning null restores the local-zone
        /// fallback.
        /// </summary>
        private TimeZoneInfo    m_TimeZoneInfo;
        /// <summary>
        /// Set only by the parsing constructor; it is formatted into the test-trip row label and
        /// passed to the entry text, and stays null for entries made with the parameterless
        /// constructor.
        /// </summary>
        private readonly string m_GateWayDeviceName;

        #region Properties
        /// <summary>
        /// GetBinary casts OID.Value to UInt16, so only two bytes are written back.
        /// </summary>
        public OID                          OID { get; set; }
        public TripLogReason                Reason { get; set; }
        /// <summary>
        /// Signed: the raw byte is reinterpreted, so 0xFE becomes -2.
        /// </summary>
        public SByte                        Temperature                    { get; set; }
        public UInt16                       PS1              { get; set; }
        /// <summary>
        /// Its bits decide which optional parts exist, whether the trip was a test trip and whether
        /// the date is a supplement.
        /// </summary>
        public TripLogSelector              Selector            { get; set; }
        /// <summary>
        /// Set by both constructors; its size ranges from 0 bytes up to 23 + timestamp + 4 bytes.
        /// </summary>
        public TripLogOptionalArea          OptionalArea                   { get; set; }
        /// <summary>
        /// Kept as read and never recomputed, so GetBinary writes it back unchanged.
        /// </summary>
        public UInt16                       CRC16                  { get; set; }
        #endregion Properties

        #region IMessageLogEntry Members
        string IMessageLogEntry.Category
        {
            get { return SnGEventFactory.GetEventCategoryText(EventId.BreakerTripped); }
        }

        /// <summary>
        /// Fixed for every trip entry and computed once per instance by the property initializer.
        /// </summary>
        public Int32 EventID { get; } = EventId.BreakerTripped.ToUShort();

        DateTime IMessageLogEntry.DateTime
        {
            get
            {
                // Only valid when the selector had the timestamp bit set. Otherwise
                // OptionalArea.Timestamp was never assigned.
                return TimeZoneInfo.ConvertTime(OptionalArea.Timestamp.ToDateTime(), TimeZoneInfo);
            }
        }

        DateTimeState IMessageLogEntry.DateTimeState
        {
            get
            {
                // A supplemental entry reports its date as Supplement instead of Valid; the
                // DateTime getter converts the same timestamp either way.
                if (Selector.IsSupplementalEntrySet())
                {
                    return DateTimeState.Supplement;
                }
                else
                {
                    return DateTimeState.Valid;
                }
            }
        }

        public TimeZoneInfo TimeZoneInfo
        {
            // A null zone falls back to the local machine zone, so DateTime is always converted to
            // some zone.
            get { return m_TimeZoneInfo ?? TimeZoneInfo.Local; }
            set { m_TimeZoneInfo = value; }
        }

        PropertyGridProperties IMessageLogEntry.Details
        {
            get
            {
                // The last argument of each row is an index: 0 and 1 for the general rows, 3 to 32
                // for cause settings, and 15 to 24 for currents.
                PropertyGridProperties properties = new PropertyGridProperties
                (
                    "..."
                );

                // Category and channel texts come from the MCCB parameter set, not from this
                // record, so the labels follow that set.
                Item generalCategoryItem = MCCBDevice.ParameterSet.DictionaryProperties["General"];
                // The ETU temperature channel supplies only the label and unit; the value shown is
                // this record's Temperature.
                Channel temperatureChannel = (Channel)MCCBDevice.ParameterSet.DictionaryChannels["Temperatures/Inst/Value/ETU"];

                // Temperature is shown when Reason is null or the cause is known. A null Reason
                // still fails further down at the switch on Reason.Causation.
                if (Reason == null || Reason.Causation != TripLogReason.CausationType.TripReasonUnknown)
                {
                    properties.Add
                    (
                        new PropertyGridProperty
                        (
                            string.Format("{0} ({1})", temperatureChannel.Text, temperatureChannel.Unit), 
                            Temperature, 
                            generalCategoryItem.Text, 
                            0
                        )
                    );
                }

                // This row is always added, with Yes or No from the selector's TestTrip bit and
                // the gateway name formatted into its label.
                properties.Add
                (
                    new PropertyGridProperty
                    (
                        string.Format(Resource.TestTrip, m_GateWayDeviceName),
                        Selector.IsTestTripSet() ? Resource.Yes : Resource.No,
                        generalCategoryItem.Text,
                        1
                    )
                );

                // The indexes set before the switch apply only to causes that the switch does not
                // match. Those causes leave the names empty, so the fault, delay and extra rows
                // are skipped.
                string propertyNameFault = "";
                string propertyNameDelay = "";
                string propertyNameExt = "";
                int propertyIndexFault = 3;
                int propertyIndexDelay = 4;
                int propertyIndexExt = 5;
                // Example: TripLongTime selects LT_IR_A at 7, LT_TR_A at 8 and
                // LT_THERMAL_MEM_ONOFF_A at 9, while TripInstantaneous selects only INST_II_A at 3
                // and leaves delay and extra empty.
                switch (Reason.Causation)
                {
                    case TripLogReason.CausationType.TripInstantaneous:
                        propertyNameFault = "INST_II_A";
                        propertyIndexFault = 3;
                        break;
                    case TripLogReason.CausationType.TripShortTime:
                        propertyNameFault = "ST_ISD_A";
                        propertyIndexFault = 4;
                        propertyNameDelay = "ST_TSD_A";
                        propertyIndexDelay = 5;
                        propertyNameExt = "ST_I2t_ON_OFF_A";
                        propertyIndexExt = 6;
                        break;
                    case TripLogReason.CausationType.TripLongTime:
                        propertyNameFault = "LT_IR_A";
                        propertyIndexFault = 7;
                        propertyNameDelay = "LT_TR_A";
                        propertyIndexDelay = 8;
                        propertyNameExt = "LT_THERMAL_MEM_ONOFF_A";
                        propertyIndexExt = 9;
                        break;
                    // Neutral long-time has an extra setting but no delay name, so only the fault
                    // and extra rows can appear.
                    case TripLogReason.CausationType.TripLongTimeNeutralConductor:
                        propertyNameFault = "LTN_IN_A";
                        propertyIndexFault = 10;
                        propertyNameExt = "LTN_ONOFF_A";
                        propertyIndexExt = 11;
                        break;
                    case TripLogReason.CausationType.TripGroundFault:
                        propertyNameFault = "GF_IG_A";
                        propertyIndexFault = 12;
                        propertyNameDelay = "GF_TG_A";
                        propertyIndexDelay = 13;
                        propertyNameExt = "GF_ONOFF_A";
                        propertyIndexExt = 14;
                        break;
                    case TripLogReason.CausationType.TripMPPhaseLoss:
                        propertyNameFault = "MP_ASYM_I";
                        propertyIndexFault = 15;
                        break;
                    case TripLogReason.CausationType.TripMPUnderLoadProtection:
                        propertyNameFault = "MP_IDLE_I";
                        propertyIndexFault = 16;
                        propertyNameDelay = "MP_IDLE_t";
                        propertyIndexDelay = 17;
                        break;
                    case TripLogReason.CausationType.TripMPBlockingProtection:
                        propertyNameFault = "MP_BLOCK_Ib";
                        propertyIndexFault = 18;
                        propertyNameDelay = "MP_BLOCK_tb";
                        propertyIndexDelay = 19;
                        break;
                    case TripLogReason.CausationType.TripMPLongTime:
                        // Reuses the LT_IR_A and thermal-memory names of TripLongTime, but with
                        // its own indexes 20 to 22 and MP_Tp as the delay.
                        propertyNameFault = "LT_IR_A";
                        propertyIndexFault = 20;
                        propertyNameDelay = "MP_Tp";
                        propertyIndexDelay = 21;
                        propertyNameExt = "LT_THERMAL_MEM_ONOFF_A";
                        propertyIndexExt = 22;
                        break;
                    case TripLogReason.CausationType.TripELISALongTime:
                        propertyNameFault = "LT_IR_A";
                        propertyIndexFault = 23;
                        propertyNameDelay = "LT_TR_ELISA_A";
                        propertyIndexDelay = 24;
                        propertyNameExt = "LT_THERMAL_MEM_ONOFF_A";
                        propertyIndexExt = 25;
                        break;
                    case TripLogReason.CausationType.TripELISALongTimeNeutralConductor:
                        propertyNameFault = "LTN_IN_A";
                        propertyIndexFault = 26;
                        propertyNameDelay = "LT_TR_ELISA_A";
                        propertyIndexDelay = 27;
                        propertyNameExt = "LT_THERMAL_MEM_ONOFF_A";
                        propertyIndexExt = 28;
                        break;
                    case TripLogReason.CausationType.TripInstantaneousARCFlashMode:
                        propertyNameFault = "INST_II_ARC_A";
                        propertyIndexFault = 29;
                        break;
                    // Combines an ARC-specific fault name with the ordinary GF_TG_A delay name and
                    // GF_I2t_ON_OFF_A as the extra setting.
                    case TripLogReason.CausationType.TripGroundFaultARCFlashMode:
                        propertyNameFault = "GF_IG_ARC_A";
                        propertyIndexFault = 30;
                        propertyNameDelay = "GF_TG_A";
                        propertyIndexDelay = 31;
                        propertyNameExt = "GF_I2t_ON_OFF_A";
                        propertyIndexExt = 32;
                        break;
                }

                // All cause-setting rows share this cockpit category, separate from the general
                // and current categories.
                Item faultCategoryItem = MCCBDevice.ParameterSet.DictionaryCockpits["CockpitProperties"];
                // PS1 holds the fault threshold of the cause that tripped and is shown under that
                // cause's parameter name.
                if (!string.IsNullOrEmpty(propertyNameFault))
                {
                    properties.Add
                    (
                        new PropertyGridProperty
                        (
                            MCCBDevice.ParameterSet.DictionaryProperties[propertyNameFault].Text,
                            PS1, 
                            faultCategoryItem.Text, 
                            propertyIndexFault
                        )
                    );
                }

                // The delay, extra and current rows read OptionalArea.MCCBTripInfo, which exists
                // only when this selector bit was set during parsing.
                if (Selector.IsMCCBTripInfoSet())
                {
                    if(!string.IsNullOrEmpty(propertyNameDelay))
                    {
                        // Converting to float before dividing keeps the fraction: integer division
                        // would turn 1500 into 1 instead of 1.5.
                        float pS2 = OptionalArea.MCCBTripInfo.PS2;

                        // PS2 is stored in milliseconds for every delay except MP_Tp, which is
                        // shown as stored. Example: 250 becomes 0.25 s.
                        if(!propertyNameDelay.Equals("MP_Tp"))
                        {
                            pS2 = pS2 / 1000; // transform int clock value into s as real number
                        }

                        properties.Add
                        (
                            new PropertyGridProperty
                                (
                                    MCCBDevice.ParameterSet.DictionaryProperties[propertyNameDelay].Text,
                                    pS2,
                                    faultCategoryItem.Text,
                                    propertyIndexDelay
                                )
                        );
                    }

                    if (!string.IsNullOrEmpty(propertyNameExt))
                    {
                        // PS3 counts as on only when it equals 0xFF; any other value, including
                        // 0x01, is shown as Off.
                        properties.Add
                        (
                            new PropertyGridProperty
                            (
                                MCCBDevice.ParameterSet.DictionaryProperties[propertyNameExt].Text,
                                OptionalArea.MCCBTripInfo.PS3 == 0xFF ? Resource.On : Resource.Off,
                                faultCategoryItem.Text,
                                propertyIndexExt
                            )
                        );
                    }

                    Item channelCategoryItem = MCCBDevice.ParameterSet.DictionaryChannels["I"];

                    switch (Reason.Causation)
                    {
                        // Instantaneous trips show peak currents at indexes 20 to 24. All other
                        // listed causes show RMS currents at 15 to 19. NoTrip and unlisted causes
                        // show no currents.
                        case TripLogReason.CausationType.NoTrip:
                            break;
                        case TripLogReason.CausationType.TripInstantaneous:
                        case TripLogReason.CausationType.TripInstantaneousARCFlashMode:
                            properties.Add
                            (
                                new PropertyGridProperty
                                (
                                    MCCBMessages.CurrentL1, 
                                    OptionalArea.MCCBTripInfo.SupplementaryTripInfo.CurrentL1LastPeakValue, 
                                    channelCategoryItem.Text, 
                                    20
                                )
                            );
                            properties.Add
                            (
                                new PropertyGridProperty
                                (
                                    MCCBMessages.CurrentL2, 
                                    OptionalArea.MCCBTripInfo.SupplementaryTripInfo.CurrentL2LastPeakValue, 
                                    channelCategoryItem.Text, 
                                    21
                                )
                            );
                            properties.Add
                            (
                                new PropertyGridProperty
                                (
                                    MCCBMessages.CurrentL3, 
                                    OptionalArea.MCCBTripInfo.SupplementaryTripInfo.CurrentL3LastPeakValue, 
                                    channelCategoryItem.Text, 
                                    22
                                )
                            );
                            properties.Add
                            (
                                new PropertyGridProperty
                                (
                                    MCCBMessages.CurrentN, 
                                    OptionalArea.MCCBTripInfo.SupplementaryTripInfo.CurrentNLastPeakValue, 
                                    channelCategoryItem.Text, 
                                    23
                                )
                            );
                            properties.Add
                            (
                                new PropertyGridProperty
                                (
                                    MCCBMessages.CurrentGF, 
                                    OptionalArea.MCCBTripInfo.SupplementaryTripInfo.CurrentGFLastPeakValue, 
                                    channelCategoryItem.Text, 
                                    24
                                )
                            );
                            break;
                        case TripLogReason.CausationType.TripShortTime:
                        case TripLogReason.CausationType.TripLongTime:
                        case TripLogReason.CausationType.TripLongTimeNeutralConductor:
                        case TripLogReason.CausationType.TripGroundFault:
                        case TripLogReason.CausationType.TripRCD:
                        case TripLogReason.CausationType.TripMPPhaseLoss:
                        case TripLogReason.CausationType.TripReasonUnknown:
                        case TripLogReason.CausationType.TripMPUnderLoadProtection:
                        case TripLogReason.CausationType.TripMPBlockingProtection:
                        case TripLogReason.CausationType.TripOvertemperature:
                        case TripLogReason.CausationType.TripTransformerTestTrip:
                        case TripLogReason.CausationType.TripRCDTestButton:
                        case TripLogReason.CausationType.TripRCDRemoteTest:
                        case TripLogReason.CausationType.TripMPLongTime:
                        case TripLogReason.CausationType.TripELISALongTime:
                        case TripLogReason.CausationType.TripRCDRemoteTestCommunication:
                        case TripLogReason.CausationType.TripELISALongTimeNeutralConductor:
                        case TripLogReason.CausationType.TripGroundFaultARCFlashMode:
                            properties.Add
                            (
                                new PropertyGridProperty
                                (
                                    MCCBMessages.CurrentL1, 
                                    OptionalArea.MCCBTripInfo.SupplementaryTripInfo.CurrentL1LastRMS, 
                                    channelCategoryItem.Text, 
                                    15
                                )
                            );
                            properties.Add
                            (
                                new PropertyGridProperty
                                (
                                    MCCBMessages.CurrentL2, 
                                    OptionalArea.MCCBTripInfo.SupplementaryTripInfo.CurrentL2LastRMS, 
                                    channelCategoryItem.Text, 
                                    16
                                )
                            );
                            properties.Add
                            (
                                new PropertyGridProperty
                                (
                                    MCCBMessages.CurrentL3, 
                                    OptionalArea.MCCBTripInfo.SupplementaryTripInfo.CurrentL3LastRMS, 
                                    channelCategoryItem.Text, 
                                    17
                                )
                            );
                            properties.Add
                            (
                                new PropertyGridProperty
                                (
                                    MCCBMessages.CurrentN, 
                                    OptionalArea.MCCBTripInfo.SupplementaryTripInfo.CurrentNLastRMS, 
                                    channelCategoryItem.Text, 
                                    18
                                )
                            );
                            properties.Add
                            (
                                new PropertyGridProperty
                                (
                                    MCCBMessages.CurrentGF, 
                                    OptionalArea.MCCBTripInfo.SupplementaryTripInfo.CurrentGFLastRMS, 
                                    channelCategoryItem.Text, 
                                    19
                                )
                            );
                            break;
                        default:
                            break;
                    }
                }

                // Without the MCCB trip info bit the result holds at most the temperature,
                // test-trip and fault rows.
                return properties;
            }
        }

        OID IMessageLogEntry.OID
        {
            get
            {
                return OID;
            }
        }

        string IMessageLogEntry.Text
        {
            get
            {
                // The text depends on the reason, the TestTrip selector bit and the gateway name.
                return SnGEvent.GetTextBreakerTripped(Reason, Selector.IsTestTripSet(), m_GateWayDeviceName);
            }
        }

        MessageLogType IMessageLogEntry.Type
        {
            // Every trip is reported as a warning, whatever its cause or test-trip bit.
            get { return MessageLogType.Warning; }
        }
        #endregion IMessageLogEntry Members

        public TripLogEntry()
        {
            // Reason and OptionalArea get empty instances so GetBinary and Text start from
            // objects; Selector stays 0 and the area has no selector, so its parts follow the
            // field values.
            Reason = new TripLogReason();
            OptionalArea = new TripLogOptionalArea();
            OID = new Business.OID(0);
        }

        /// <summary>
        /// Fields are read in wire order. The optional area length depends on the selector, so the
        /// CRC position is only known after that area is parsed.
        /// </summary>
        public TripLogEntry(byte[] content, int offset = 0, string gateWayDeviceName = null)
        {
            int currentOffset = offset;
            
            // Example: bytes 2A 00 give OID 42 on a little-endian machine; the head of OID,
            // reason, temperature and PS1 spans 6 bytes, so the selector sits at offset + 6.
            OID = new Business.OID(BitConverter.ToUInt16(content, currentOffset));
            currentOffset += 2;

            // The whole reason byte is handed to TripLogReason, which supplies the Causation that
            // Details switches on.
            Reason = new TripLogReason(content[currentOffset]);
            currentOffset += 1;

            Temperature = (SByte)content[currentOffset];
            currentOffset += 1;

            PS1 = BitConverter.ToUInt16(content, currentOffset);
            currentOffset += 2;

            // The selector must be read before the optional area, because it tells that area which
            // parts to parse.
            Selector = (TripLogSelector)content[currentOffset];
            currentOffset += 1;

            OptionalArea = new TripLogOptionalArea(Selector, content, currentOffset);
            // Example: a selector with only the reference OID bit makes the area 4 bytes, so the
            // CRC starts at offset + 7 + 4 = offset + 11.
            currentOffset += OptionalArea.GetSize();

            // The CRC is big-endian, unlike every other multi-byte field, which is little-endian.
            CRC16 = BigEndianConverter.ToUInt16(content, currentOffset);
            currentOffset += 2;

            // The gateway name is only stored here and is used for display texts.
            this.m_GateWayDeviceName = gateWayDeviceName;
        }

        public void ApplyResources(Device device)
        {
        }

        /// <summary>
        /// Writes the record back in wire order with the stored CRC appended. Because of that, a
        /// CRC check over these bytes must come out to zero.
        /// </summary>
        public IEnumerable<byte> GetBinary()
        {
            // Mirrors the parsing constructor field by field; Reason writes its own byte through
            // TripLogReason.GetBinary.
            return BitConverter.GetBytes((UInt16)OID.Value)
                .Concat(Reason.GetBinary())
                .Concat(new byte[] { (Byte)Temperature })
                .Concat(BitConverter.GetBytes(PS1))
                .Concat(new byte[] { (Byte)Selector })
                .Concat(OptionalArea.GetBinary())
                .Concat(BigEndianConverter.GetBytes(CRC16));
        }

        public int GetSize()
        {
            // For a record with no optional part this is 9 bytes: 7 head bytes, including the
            // selector, and 2 CRC bytes.
            return GetBinary().Count();
        }

        /// <summary>
        /// Throws InvalidDataException when the CRC16 over the whole record, CRC included, is not
        /// zero. The bytes are re-serialized, with the optional parts chosen as in the parsed
        /// selector.
        /// </summary>
        public void VerifyCrc()
        {
            if (Crc16.Calculate(GetBinary().ToArray()) != 0)
            {
                throw new System.IO.InvalidDataException();
            }
        }
    }
}
