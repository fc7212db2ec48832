/*
 * Holds one load-profile record of power or energy measurements and converts it between a
 * big-endian device byte record, a text row of culture-formatted cells, and back to bytes. The
 * static Create overloads pick the path: byte arrays are routed by length to the power layout (88
 * or 96 bytes) or the energy layout (60 bytes), and text rows go through a private constructor
 * whose data version is inferred from how many cells are filled. A row that fails to parse, or a
 * byte array of any other length, yields a zeroed record marked by IsNullObject. Every byte read
 * and write goes through one shared static BigEndianConverter, so the field order read by the byte
 * constructor must match the order GetBinary writes. The UTCTimeStamp setter forces UTC kind, and
 * TimeStamp derives the local view from TimeZoneInfo.
 */
using log4net;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;
using Siemens.Automation.PMC.Utils.VersionedLanguagePacks;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.LoadProfile
{
    /// <summary>
    /// Power fields and energy fields share this one type; which group holds data depends on the
    /// constructor used, and the other group stays at zero.
    /// </summary>
    public class LoadProfile
    {
        /// <summary>
        /// Used only by the TryParse helpers, which log the failing cell, its index and the whole
        /// row.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static, so one converter instance serves every record.
        /// </summary>
        private static readonly BigEndianConverter m_BigEndianConverter = new BigEndianConverter();

        /// <summary>
        /// May be null, in which case TimeStamp returns the UTC value unchanged.
        /// </summary>
        private TimeZoneInfo m_TimeZoneInfo;
        /// <summary>
        /// The text constructor writes this field directly through out parameters, bypassing the
        /// UTCTimeStamp setter; both text branches still leave it with UTC kind.
        /// </summary>
        private DateTime m_UTCTimeStamp;
        private uint m_Oid;
        /// <summary>
        /// The sixteen power fields from here to m_MinValueApparentPowerActivePeriod are read,
        /// written and parsed in exactly this declaration order by the byte constructor, GetBinary
        /// and the text constructor.
        /// </summary>
        private float m_AvgActivePowerImportActivePeriod;
        private float m_AvgActivePowerExportActivePeriod;
        private float m_AvgReactivePowerImportActivePeriod;
        private float m_AvgReactivePowerExportActivePeriod;
        private float m_AvgApparentPowerActivePeriod;
        private float m_CumulatedActivePowerImportActivePeriod;
        private float m_CumulatedActivePowerExportActivePeriod;
        private float m_CumulatedReactivePowerImportActivePeriod;
        private float m_CumulatedReactivePowerExportActivePeriod;
        private float m_CumulatedApparentPowerActivePeriod;
        private float m_MaxValueActivePowerActivePeriod;
        private float m_MinValueActivePowerActivePeriod;
        private float m_MaxValueReactivePowerActivePeriod;
        private float m_MinValueReactivePowerActivePeriod;
        private float m_MaxValueApparentPowerActivePeriod;
        private float m_MinValueApparentPowerActivePeriod;
        /// <summary>
        /// Present in byte records only for PAC4200_1_3, and in text rows only when the
        /// power-factor columns exist and the version is not PAC4200_1_0; otherwise both stay 0.
        /// </summary>
        private float m_PowerFactorImport;
        private float m_PowerFactorExport;
        private uint m_RealLoadProfilePeriodLengthActivePeriod;
        private uint m_RealLoadProfileSubinterlLengthActivePeriod;
        /// <summary>
        /// The raw 32-bit flag word, copied as is from bytes or from the hex text column; GetBinary
        /// writes this word and not the typed flags.
        /// </summary>
        private uint m_InformationFlagBytesActivePeriod;
        /// <summary>
        /// In the byte path this is set only for PAC4200_1_3, by casting the raw word. In the text
        /// path it is built bit by bit from separate columns and is not derived from the raw word.
        /// </summary>
        private Flags m_InformationFlagsActivePeriod;
        /// <summary>
        /// The energy fields from here down are filled only by 60-byte records and
        /// LoadProfileEnergy rows, and GetBinary never writes them.
        /// </summary>
        private float m_ActiveEnergyImport;
        private float m_ActiveEnergyExport;
        private double m_ActiveEnergyImportTariff1;
        private double m_ActiveEnergyImportTariff2;
        private double m_ActiveEnergyExportTariff1;
        private double m_ActiveEnergyExportTariff2;

        /// <summary>
        /// Set only by a failed text parse or by CreateNullObject; such a record carries no usable
        /// measurements.
        /// </summary>
        public bool IsNullObject { get; private set; }

        public LoadProfileDataVersion Version { get; private set; }

        public TimeZoneInfo TimeZoneInfo
        {
            get { return m_TimeZoneInfo; }
            set { m_TimeZoneInfo = value; }
        }

        public DateTime UTCTimeStamp
        {
            get { return m_UTCTimeStamp; }
            // Relabels the kind without converting the clock time, so a Local 10:00 is stored as
            // 10:00 UTC.
            set { m_UTCTimeStamp = DateTime.SpecifyKind(value, DateTimeKind.Utc); }
        }

        public DateTime TimeStamp
        {
            get
            {
                // With a zone set, a UTC 12:00 is shifted by that zone's offset for that instant,
                // e.g. 13:00 for a zone one hour ahead.
                if (TimeZoneInfo != null)
                {
                    return TimeZoneInfo.ConvertTimeFromUtc(UTCTimeStamp, m_TimeZoneInfo);
                }
                else
                {
                    return UTCTimeStamp;
                }
            }
        }

        public uint Oid
        {
            get { return m_Oid; }
            set { m_Oid = value; }
        }

        public float AvgActivePowerImportActivePeriod
        {
            get { return m_AvgActivePowerImportActivePeriod; }
            set { m_AvgActivePowerImportActivePeriod = value; }
        }

        public float AvgActivePowerExportActivePeriod
        {
            get { return m_AvgActivePowerExportActivePeriod; }
            set { m_AvgActivePowerExportActivePeriod = value; }
        }

        public float AvgReactivePowerImportActivePeriod
        {
            get { return m_AvgReactivePowerImportActivePeriod; }
            set { m_AvgReactivePowerImportActivePeriod = value; }
        }

        public float AvgReactivePowerExportActivePeriod
        {
            get { return m_AvgReactivePowerExportActivePeriod; }
            set { m_AvgReactivePowerExportActivePeriod = value; }
        }

        public float AvgApparentPowerActivePeriod
        {
            get { return m_AvgApparentPowerActivePeriod; }
            set { m_AvgApparentPowerActivePeriod = value; }
        }

        public float CumulatedActivePowerImportActivePeriod
        {
            get { return m_CumulatedActivePowerImportActivePeriod; }
            set { m_CumulatedActivePowerImportActivePeriod = value; }
        }

        public float CumulatedActivePowerExportActivePeriod
        {
            get { return m_CumulatedActivePowerExportActivePeriod; }
            set { m_CumulatedActivePowerExportActivePeriod = value; }
        }

        public float CumulatedReactivePowerImportActivePeriod
        {
            get { return m_CumulatedReactivePowerImportActivePeriod; }
            set { m_CumulatedReactivePowerImportActivePeriod = value; }
        }

        public float CumulatedReactivePowerExportActivePeriod
        {
            get { return m_CumulatedReactivePowerExportActivePeriod; }
            set { m_CumulatedReactivePowerExportActivePeriod = value; }
        }

        public float CumulatedApparentPowerActivePeriod
        {
            get { return m_CumulatedApparentPowerActivePeriod; }
            set { m_CumulatedApparentPowerActivePeriod = value; }
        }

        public float MaxValueActivePowerActivePeriod
        {
            get { return m_MaxValueActivePowerActivePeriod; }
            set { m_MaxValueActivePowerActivePeriod = value; }
        }

        public float MinValueActivePowerActivePeriod
        {
            get { return m_MinValueActivePowerActivePeriod; }
            set { m_MinValueActivePowerActivePeriod = value; }
        }

        public float MaxValueReactivePowerActivePeriod
        {
            get { return m_MaxValueReactivePowerActivePeriod; }
            set { m_MaxValueReactivePowerActivePeriod = value; }
        }

        public float MinValueReactivePowerActivePeriod
        {
            get { return m_MinValueReactivePowerActivePeriod; }
            set { m_MinValueReactivePowerActivePeriod = value; }
        }

        public float MaxValueApparentPowerActivePeriod
        {
            get { return m_MaxValueApparentPowerActivePeriod; }
            set { m_MaxValueApparentPowerActivePeriod = value; }
        }

        public float MinValueApparentPowerActivePeriod
        {
            get { return m_MinValueApparentPowerActivePeriod; }
            set { m_MinValueApparentPowerActivePeriod = value; }
        }

        public float PowerFactorImport
        {
            get { return m_PowerFactorImport; }
            set { m_PowerFactorImport = value; }
        }

        public float PowerFactorExport
        {
            get { return m_PowerFactorExport; }
            set { m_PowerFactorExport = value; }
        }

        public uint RealLoadProfilePeriodLengthActivePeriod
        {
            get { return m_RealLoadProfilePeriodLengthActivePeriod; }
            set { m_RealLoadProfilePeriodLengthActivePeriod = value; }
        }

        public uint RealLoadProfileSubinterlLengthActivePeriod
        {
            get { return m_RealLoadProfileSubinterlLengthActivePeriod; }
            set { m_RealLoadProfileSubinterlLengthActivePeriod = value; }
        }

        public uint InformationFlagBytesActivePeriod
        {
            get { return m_InformationFlagBytesActivePeriod; }
            set { m_InformationFlagBytesActivePeriod = value; }
        }

        public Flags InformationFlagsActivePeriod
        {
            get { return m_InformationFlagsActivePeriod; }
            set { m_InformationFlagsActivePeriod = value; }
        }

        public float ActiveEnergyImport
        {
            get { return m_ActiveEnergyImport; }
            set { m_ActiveEnergyImport = value; }
        }

        public float ActiveEnergyExport
        {
            get { return m_ActiveEnergyExport; }
            set { m_ActiveEnergyExport = value; }
        }

        public double ActiveEnergyImportTariff1
        {
            get { return m_ActiveEnergyImportTariff1; }
            set { m_ActiveEnergyImportTariff1 = value; }
        }

        public double ActiveEnergyImportTariff2
        {
            get { return m_ActiveEnergyImportTariff2; }
            set { m_ActiveEnergyImportTariff2 = value; }
        }

        public double ActiveEnergyExportTariff1
        {
            get { return m_ActiveEnergyExportTariff1; }
            set { m_ActiveEnergyExportTariff1 = value; }
        }

        public double ActiveEnergyExportTariff2
        {
            get { return m_ActiveEnergyExportTariff2; }
            set { m_ActiveEnergyExportTariff2 = value; }
        }


        /// <summary>
        /// Chooses the byte layout by array length alone; any length other than 60, 88 or 96 gives
        /// a null object rather than an exception.
        /// </summary>
        public static LoadProfile Create(byte[] data, LoadProfileDataVersion version, TimeZoneInfo timeZoneInfo)
        {
            // With three arguments C# picks the constructor without the optional bool, which reads
            // the power layout. The version argument, not the length, decides whether the
            // power-factor words are read.
            if (data.Length == 88 || data.Length == 96)
                return new LoadProfile(data, version, timeZoneInfo);
            // Only the 60-byte energy layout takes the four-argument overload.
            if (data.Length == 60)
                return new LoadProfile(data, version, timeZoneInfo, true);
            else
                return CreateNullObject();
        }

        /// <summary>
        /// The data version is not passed in but inferred from the row by GetLoadProfileDataVersion
        /// before parsing.
        /// </summary>
        public static LoadProfile Create(string[] data,
            LoadProfileFormatVersion format,
            CultureInfo culture,
            VersionedLanguagePack versionedLanguagePack,
            TimeZoneInfo timeZoneInfo,
            LoadProfileType loadProfileType)
        {
            LoadProfile result = new LoadProfile(data,
                GetLoadProfileDataVersion(data, format),
                format,
                culture,
                versionedLanguagePack,
                timeZoneInfo,
                loadProfileType);
            // A fresh zeroed record replaces the failed one, so values parsed before the first bad
            // cell are discarded rather than returned.
            if (result.IsNullObject) return CreateNullObject();
            return result;
        }

        /// <summary>
        /// Leaves every measurement at zero and UTCTimeStamp at its default; callers fill the
        /// properties afterwards.
        /// </summary>
        public LoadProfile(LoadProfileDataVersion loadProfileVersions = LoadProfileDataVersion.PAC4200_1_3)
        {
            Version = loadProfileVersions;
        }

        /// <summary>
        /// Layout traced from the offsets: 8-byte timestamp, Oid at 8, the sixteen power floats at
        /// 12 through 72, then for PAC4200_1_3 the power factors at 76 and 80, then period length,
        /// subinterval length and flag word.
        /// </summary>
        public LoadProfile(byte[] data, LoadProfileDataVersion version, TimeZoneInfo timeZoneInfo)
        {
            Version = version;
            TimeZoneInfo = timeZoneInfo;
            // The first 8 bytes hold the timestamp in the converter's crumb form.
            UTCTimeStamp = TransportValueConverter.CrumbsToDateTimeUtc(data.Take(8).ToArray());
            int offset = 8;
            Oid = ReadIntegral(data, offset);
            // The offset is advanced before each read, so this first float starts at 12 and the
            // last power float at 72.
            AvgActivePowerImportActivePeriod = ReadFloat(data, offset += 4);
            AvgActivePowerExportActivePeriod = ReadFloat(data, offset += 4);
            AvgReactivePowerImportActivePeriod = ReadFloat(data, offset += 4);
            AvgReactivePowerExportActivePeriod = ReadFloat(data, offset += 4);
            AvgApparentPowerActivePeriod = ReadFloat(data, offset += 4);
            CumulatedActivePowerImportActivePeriod = ReadFloat(data, offset += 4);
            CumulatedActivePowerExportActivePeriod = ReadFloat(data, offset += 4);
            CumulatedReactivePowerImportActivePeriod = ReadFloat(data, offset += 4);
            CumulatedReactivePowerExportActivePeriod = ReadFloat(data, offset += 4);
            CumulatedApparentPowerActivePeriod = ReadFloat(data, offset += 4);
            MaxValueActivePowerActivePeriod = ReadFloat(data, offset += 4);
            MinValueActivePowerActivePeriod = ReadFloat(data, offset += 4);
            MaxValueReactivePowerActivePeriod = ReadFloat(data, offset += 4);
            MinValueReactivePowerActivePeriod = ReadFloat(data, offset += 4);
            MaxValueApparentPowerActivePeriod = ReadFloat(data, offset += 4);
            MinValueApparentPowerActivePeriod = ReadFloat(data, offset += 4);
            // The two power-factor words shift the remaining fields by 8 bytes, so period length
            // sits at 84 for PAC4200_1_3 and at 76 otherwise.
            if (version == LoadProfileDataVersion.PAC4200_1_3)
            {
                PowerFactorImport = ReadFloat(data, offset += 4);
                PowerFactorExport = ReadFloat(data, offset += 4);
            }
            RealLoadProfilePeriodLengthActivePeriod = ReadIntegral(data, offset += 4);
            RealLoadProfileSubinterlLengthActivePeriod = ReadIntegral(data, offset += 4);
            InformationFlagBytesActivePeriod = ReadIntegral(data, offset += 4);
            // Other versions keep the typed flags at None even though the raw word was read.
            if (version == LoadProfileDataVersion.PAC4200_1_3)
            {
                InformationFlagsActivePeriod = (Flags)InformationFlagBytesActivePeriod;
            }
        }

        /// <summary>
        /// Energy layout: Oid at 8, two floats at 12 and 16, four doubles at 20, 28, 36 and 44,
        /// period length at 52 and flag word at 56, ending at 60 bytes. The bool only selects this
        /// overload.
        /// </summary>
        public LoadProfile(byte[] data, LoadProfileDataVersion version, TimeZoneInfo timeZoneInfo, bool CLP = true)
        {
            Version = version;
            TimeZoneInfo = timeZoneInfo;
            UTCTimeStamp = TransportValueConverter.CrumbsToDateTimeUtc(data.Take(8).ToArray());
            int offset = 8;
            Oid = ReadIntegral(data, offset);
            // Each raw energy value is divided by 1000, so a stored 12345 becomes 12.345.
            ActiveEnergyImport = (float)ReadFloat(data, offset += 4) / 1000;
            ActiveEnergyExport = (float)ReadFloat(data, offset += 4) / 1000;
            // Doubles are 8 bytes wide, hence the step of 8; the byte order here is import 1,
            // export 1, import 2, export 2, unlike the text energy columns, which list both import
            // tariffs first.
            ActiveEnergyImportTariff1 = (double)ReadDouble(data, offset += 4) / 1000;
            ActiveEnergyExportTariff1 = (double)ReadDouble(data, offset += 8) / 1000;
            ActiveEnergyImportTariff2 = (double)ReadDouble(data, offset += 8) / 1000;
            ActiveEnergyExportTariff2 = (double)ReadDouble(data, offset += 8) / 1000;
            RealLoadProfilePeriodLengthActivePeriod = ReadIntegral(data, offset += 8);
            // This layout has no subinterval length, and the typed flags are not derived from the
            // word.
            InformationFlagBytesActivePeriod = ReadIntegral(data, offset += 4);
        }

        /// <summary>
        /// Cells are consumed left to right through one running index, so the order of the parse
        /// calls is the column order of the row.
        /// </summary>
        private LoadProfile(IList<string> values,
            LoadProfileDataVersion version,
            LoadProfileFormatVersion format,
            CultureInfo culture,
            VersionedLanguagePack versionedLanguagePack,
            TimeZoneInfo timeZoneInfo,
            LoadProfileType loadProfileType)
        {
            Version = version;
            Int32 index = 0;
            DateTime localTime = default(DateTime);
            // Energy rows are checked against the default column list, power rows against the list
            // for their format. Passing this check keeps the fixed-position reads inside the row.
            bool success = (values.Count >= (loadProfileType == LoadProfileType.LoadProfileEnergy ?
                ReadLoadProfileColumns.GetColumnNames().Count() :
                ReadLoadProfileColumns.GetColumnNames(format).Count()));
            // Each step uses &&, so after the first failure no later parse runs and the index
            // stops advancing.
            success = success && TryParseDateTime(values, index++, culture, DateTimeStyles.None, out localTime);
            // Format 1_2 adds an ISO 8601 UTC column at index 1, pushing Oid to index 2; older
            // formats have Oid at index 1.
            if (format == LoadProfileFormatVersion.Version_1_2)
            {
                success = success && TryParseUTCFromISO8601(values, index++, out m_UTCTimeStamp);
            }
            else
            {
                // Without a UTC column, the local clock time is relabelled as UTC without
                // conversion, so a cell reading 14:00 becomes 14:00 UTC whatever the zone.
                m_UTCTimeStamp = DateTime.SpecifyKind(localTime, DateTimeKind.Utc);
            }
            // Only affects the TimeStamp getter, so assigning it after the timestamp changes
            // nothing.
            TimeZoneInfo = timeZoneInfo;
            success = success && TryParseUint(values, index++, culture, out m_Oid);
            // Energy row columns after Oid: two floats, four doubles in the order import 1, import
            // 2, export 1, export 2, period length, and a hex flag word.
            if (loadProfileType == LoadProfileType.LoadProfileEnergy)
            {
                success = success && TryParseFloat(values, index++, culture, out m_ActiveEnergyImport);
                success = success && TryParseFloat(values, index++, culture, out m_ActiveEnergyExport);
                success = success && TryParseDouble(values, index++, culture, out m_ActiveEnergyImportTariff1);
                success = success && TryParseDouble(values, index++, culture, out m_ActiveEnergyImportTariff2);
                success = success && TryParseDouble(values, index++, culture, out m_ActiveEnergyExportTariff1);
                success = success && TryParseDouble(values, index++, culture, out m_ActiveEnergyExportTariff2);
                success = success && TryParseUint(values, index++, culture, out m_RealLoadProfilePeriodLengthActivePeriod);
                // Energy rows carry only the hex word, so the typed flags stay at None.
                success = success && TryParseHexa(values, index++, culture, out m_InformationFlagBytesActivePeriod);
            }
            else
            {
                success = success && TryParseFloat(values, index++, culture, out m_AvgActivePowerImportActivePeriod);
                success = success && TryParseFloat(values, index++, culture, out m_AvgActivePowerExportActivePeriod);
                success = success && TryParseFloat(values, index++, culture, out m_AvgReactivePowerImportActivePeriod);
                success = success && TryParseFloat(values, index++, culture, out m_AvgReactivePowerExportActivePeriod);
                success = success && TryParseFloat(values, index++, culture, out m_AvgApparentPowerActivePeriod);
                success = success && TryParseFloat(values, index++, culture, out m_CumulatedActivePowerImportActivePeriod);
                success = success && TryParseFloat(values, index++, culture, out m_CumulatedActivePowerExportActivePeriod);
                success = success && TryParseFloat(values, index++, culture, out m_CumulatedReactivePowerImportActivePeriod);
                success = success && TryParseFloat(values, index++, culture, out m_CumulatedReactivePowerExportActivePeriod);
                success = success && TryParseFloat(values, index++, culture, out m_CumulatedApparentPowerActivePeriod);
                success = success && TryParseFloat(values, index++, culture, out m_MaxValueActivePowerActivePeriod);
                success = success && TryParseFloat(values, index++, culture, out m_MinValueActivePowerActivePeriod);
                success = success && TryParseFloat(values, index++, culture, out m_MaxValueReactivePowerActivePeriod);
                success = success && TryParseFloat(values, index++, culture, out m_MinValueReactivePowerActivePeriod);
                success = success && TryParseFloat(values, index++, culture, out m_MaxValueApparentPowerActivePeriod);
                success = success && TryParseFloat(values, index++, culture, out m_MinValueApparentPowerActivePeriod);
                // Power-factor columns exist for any format after 1_0 or any data version after
                // PAC4200_1_0; a 1_0 file from a 1_0 device skips them entirely.
                if (format > LoadProfileFormatVersion.Version_1_0 ||
                    version > LoadProfileDataVersion.PAC4200_1_0)
                {
                    // For a PAC4200_1_0 device in a newer format, the column must hold the
                    // localized not-applicable word, and the field stays 0.
                    success = success && (version == LoadProfileDataVersion.PAC4200_1_0 ? 
                        TryParseNotApplicable(values, index++, versionedLanguagePack) :
                        TryParseFloat(values, index++, culture, out m_PowerFactorImport));
                    success = success && (version == LoadProfileDataVersion.PAC4200_1_0 ? 
                        TryParseNotApplicable(values, index++, versionedLanguagePack) :
                        TryParseFloat(values, index++, culture, out m_PowerFactorExport));
                }
                success = success && TryParseUint(values, index++, culture, out m_RealLoadProfilePeriodLengthActivePeriod);
                success = success && TryParseUint(values, index++, culture, out m_RealLoadProfileSubinterlLengthActivePeriod);
                // The flag word column is hexadecimal with a two-character prefix; see
                // TryParseHexa.
                success = success && TryParseHexa(values, index++, culture, out m_InformationFlagBytesActivePeriod);
                // The nine single-bit flag columns follow under the same presence rule as the
                // power factors.
                if (format > LoadProfileFormatVersion.Version_1_0 ||
                    version > LoadProfileDataVersion.PAC4200_1_0)
                {
                    if (version == LoadProfileDataVersion.PAC4200_1_0)
                    {
                        // A PAC4200_1_0 device has no flag bits, so all nine columns must be the
                        // not-applicable word.
                        success = success && TryParseNotApplicable(values, index++, versionedLanguagePack);
                        success = success && TryParseNotApplicable(values, index++, versionedLanguagePack);
                        success = success && TryParseNotApplicable(values, index++, versionedLanguagePack);
                        success = success && TryParseNotApplicable(values, index++, versionedLanguagePack);
                        success = success && TryParseNotApplicable(values, index++, versionedLanguagePack);
                        success = success && TryParseNotApplicable(values, index++, versionedLanguagePack);
                        success = success && TryParseNotApplicable(values, index++, versionedLanguagePack);
                        success = success && TryParseNotApplicable(values, index++, versionedLanguagePack);
                        // No ++ on the last column because nothing is read after it.
                        success = success && TryParseNotApplicable(values, index, versionedLanguagePack);
                    }
                    else
                    {
                        // Each column holds 0 or 1 and sets or clears one flag. These bits are
                        // kept apart from the hex word read above and are not checked against it.
                        success = success && TryParseFlags(values, culture, index++, Flags.FlagQualityUnsecure);
                        success = success && TryParseFlags(values, culture, index++, Flags.FlagQualityAuxpowerfail);
                        success = success && TryParseFlags(values, culture, index++, Flags.FlagQualitySync);
                        success = success && TryParseFlags(values, culture, index++, Flags.FlagMissub);
                        success = success && TryParseFlags(values, culture, index++, Flags.FlagQualityPeriodToShort);
                        success = success && TryParseFlags(values, culture, index++, Flags.FlagQn);
                        success = success && TryParseFlags(values, culture, index++, Flags.FlagQ1);
                        success = success && TryParseFlags(values, culture, index++, Flags.FlagQtot);
                        success = success && TryParseFlags(values, culture, index, Flags.FlagQmixed);
                    }
                }
            }
            // Fields already parsed stay in place, but Create discards this instance when the flag
            // is set.
            if (!success) IsNullObject = true;
        }

        /// <summary>
        /// Writes the power layout only, in the same order the byte constructor reads it; energy
        /// fields and the typed flags are not written.
        /// </summary>
        public IEnumerable<byte> GetBinary()
        {
            IEnumerable<byte> result =
                //Timestamp
                TransportValueConverter.DateTimeToCrumbs(UTCTimeStamp)
                //Oid
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(Oid)).Bytes)
                //AvgActivePowerImportActivePeriod
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(AvgActivePowerImportActivePeriod)).Bytes)
                //AvgActivePowerExportActivePeriod
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(AvgActivePowerExportActivePeriod)).Bytes)
                //AvgReactivePowerImportActivePeriod
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(AvgReactivePowerImportActivePeriod)).Bytes)
                //AvgReactivePowerExportActivePeriod
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(AvgReactivePowerExportActivePeriod)).Bytes)
                //AvgApparentPowerActivePeriod
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(AvgApparentPowerActivePeriod)).Bytes)
                //CumulatedActivePowerImportActivePeriod
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(CumulatedActivePowerImportActivePeriod)).Bytes)
                //CumulatedActivePowerExportActivePeriod
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(CumulatedActivePowerExportActivePeriod)).Bytes)
                //CumulatedReactivePowerImportActivePeriod
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(CumulatedReactivePowerImportActivePeriod)).Bytes)
                //CumulatedReactivePowerExportActivePeriod
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(CumulatedReactivePowerExportActivePeriod)).Bytes)
                //CumulatedApparentPowerActivePeriod
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(CumulatedApparentPowerActivePeriod)).Bytes)
                //MaxValueActivePowerActivePeriod
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(MaxValueActivePowerActivePeriod)).Bytes)
                //MinValueActivePowerActivePeriod
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(MinValueActivePowerActivePeriod)).Bytes)
                //MaxValueReactivePowerActivePeriod
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(MaxValueReactivePowerActivePeriod)).Bytes)
                //MinValueReactivePowerActivePeriod
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(MinValueReactivePowerActivePeriod)).Bytes)
                //MaxValueApparentPowerActivePeriod
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(MaxValueApparentPowerActivePeriod)).Bytes)
                //MinValueApparentPowerActivePeriod
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(MinValueApparentPowerActivePeriod)).Bytes);
            // Version is checked here at call time, so a PAC4200_1_3 record carries the two power
            // factors and is 8 bytes longer.
            if (Version == LoadProfileDataVersion.PAC4200_1_3)
            {
                result =
                    //PowerFactorImport
                    result.Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(PowerFactorImport)).Bytes)
                    //PowerFactorExport
                    .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(PowerFactorExport)).Bytes);
            }
                // Period and subinterval lengths follow either the power floats or the power
                // factors.
                result =
                //RealLoadProfilePeriodLengthActivePeriod
                result.Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(RealLoadProfilePeriodLengthActivePeriod)).Bytes)
                //RealLoadProfileSubinterlLengthActivePeriod
                .Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(RealLoadProfileSubinterlLengthActivePeriod)).Bytes);
            // The flag word is always written, as the reader always reads it. A PAC4200_1_3 record
            // then gives 96 bytes, other versions 88.
            result = result.Concat(((BigEndianByteArray)m_BigEndianConverter.ConvertFrom(InformationFlagBytesActivePeriod)).Bytes);
            // ToArray runs the deferred Concat chain once and returns a byte array, so enumerating
            // the result does not rebuild it.
            return result.ToArray();
        }

        /// <summary>
        /// Infers the data version from how many cells are filled, since a PAC4200_1_0 device
        /// leaves all later columns blank or not applicable.
        /// </summary>
        private static LoadProfileDataVersion GetLoadProfileDataVersion(IEnumerable<String> data, LoadProfileFormatVersion formatVersion)
        {
            Int32 loadProfileColumnCountVersion1_0 = ReadLoadProfileColumns.GetColumnNames(LoadProfileFormatVersion.Version_1_0).Count();
            // Format 1_2 and later add the ISO UTC column, so one more filled cell is expected.
            if (formatVersion >= LoadProfileFormatVersion.Version_1_2) loadProfileColumnCountVersion1_0++;

            // Despite the name, this counts the cells that hold a value: not blank after trimming
            // and not the not-applicable resource text.
            Int32 notApplicableColumnCount = data.Count(x => x.Trim() != String.Empty && x.Trim() != Resource.NotApplicable);

            // If the 1_0 column list had 22 names, a format 1_2 row with exactly 23 filled cells
            // is PAC4200_1_0; 24 or 20 filled cells both give PAC4200_1_3.
            if (loadProfileColumnCountVersion1_0 == notApplicableColumnCount)
                return LoadProfileDataVersion.PAC4200_1_0;
            else
                return LoadProfileDataVersion.PAC4200_1_3;
        }

        /// <summary>
        /// Built from 88 zero bytes with version Unset, which takes the non-power-factor path and
        /// reads exactly up to byte 88. The object initializer sets IsNullObject after the
        /// constructor has finished.
        /// </summary>
        private static LoadProfile CreateNullObject()
        {
            return new LoadProfile(new byte[88], LoadProfileDataVersion.Unset, TimeZoneInfo.Utc)
            {
                IsNullObject = true
            };
        }

        /// <summary>
        /// Wraps the 4 bytes at offset in a BigEndianByteArray and has the shared converter turn
        /// them into a UInt32; the caller must leave 4 bytes after offset.
        /// </summary>
        private uint ReadIntegral(byte[] data, int offset)
        {
            return (uint)m_BigEndianConverter.ConvertTo(m_BigEndianConverter.ConvertFrom(new BigEndianByteArray(data, offset, 4)), typeof(UInt32));
        }

        /// <summary>
        /// Same as ReadIntegral, but yields a 4-byte float.
        /// </summary>
        private float ReadFloat(byte[] data, int offset)
        {
            return (float)m_BigEndianConverter.ConvertTo(m_BigEndianConverter.ConvertFrom(new BigEndianByteArray(data, offset, 4)), typeof(float));
        }

        /// <summary>
        /// Reads 8 bytes, so the caller must step the offset by 8 afterwards.
        /// </summary>
        private double ReadDouble(byte[] data, int offset)
        {
            return (double)m_BigEndianConverter.ConvertTo(m_BigEndianConverter.ConvertFrom(new BigEndianByteArray(data, offset, 8)), typeof(double));
        }

        private bool TryParseUTCFromISO8601(IList<String> values, Int32 index, out DateTime dateTime)
        {
            // The offset suffix (K) is required. The parsed value is converted to UTC using its
            // offset.
            bool result = DateTimeOffset.TryParseExact(values[index], 
                "yyyy-MM-ddTHH:mm:ssK", 
                CultureInfo.InvariantCulture, 
                DateTimeStyles.None, 
                out DateTimeOffset parsedDateTime);
            // A row whose cell lacks the offset suffix or uses another layout fails here and is
            // logged.
            if (result == false)
            {
                s_Logger.ErrorFormat("Could not parse date time '{0}' at index '{1}' in line '{2}'", values[index], index, values.ToString(";"));
            }
            // On failure parsedDateTime is the default, so dateTime becomes DateTime.MinValue with
            // UTC kind; the caller discards the record anyway.
            dateTime = parsedDateTime.UtcDateTime;
            return result;
        }

        /// <summary>
        /// Uses the culture's date format and no style flags; the resulting kind is left to
        /// DateTime.TryParse.
        /// </summary>
        private bool TryParseDateTime(IList<String> values, Int32 index, CultureInfo culture, DateTimeStyles dateTimeStyles, out DateTime parsedValue)
        {
            bool result = DateTime.TryParse(values[index], culture.DateTimeFormat, dateTimeStyles, out parsedValue);
            if (result == false)
            {
                s_Logger.ErrorFormat("Could not parse date time '{0}' at index '{1}' in line '{2}'", values[index], index, values.ToString(";"));
            }
            return result;
        }

        private bool TryParseFloat(IList<String> values, Int32 index, CultureInfo culture, out float parsedValue)
        {
            // The exact text NaN is accepted first, because a culture's own NaN symbol may differ
            // from it and the culture-based parse would then reject it.
            if (values[index] == "NaN")
            {
                parsedValue = float.NaN;
                return true;
            }
            // NumberStyles.Float allows a sign, a decimal point and an exponent but no thousands
            // separators, so 1,234.5 fails in an English culture.
            bool result = float.TryParse(values[index], NumberStyles.Float, culture.NumberFormat, out parsedValue);
            if (result == false)
            {
                s_Logger.ErrorFormat("Could not parse float '{0}' at index '{1}' in line '{2}'", values[index], index, values.ToString(";"));
            }
            return result;
        }

        private bool TryParseDouble(IList<String> values, Int32 index, CultureInfo culture, out Double parsedValue)
        {
            // Same exact NaN shortcut as TryParseFloat, for double columns.
            if (values[index] == "NaN")
            {
                parsedValue = Double.NaN;
                return true;
            }
            bool result = Double.TryParse(values[index], NumberStyles.Float, culture.NumberFormat, out parsedValue);
            if (result == false)
            {
                s_Logger.ErrorFormat("Could not parse float '{0}' at index '{1}' in line '{2}'", values[index], index, values.ToString(";"));
            }
            return result;
        }

        /// <summary>
        /// Succeeds only on an exact, case-sensitive match with the language pack's word;
        /// surrounding spaces make it fail, and a failure is not logged.
        /// </summary>
        private Boolean TryParseNotApplicable(IList<String> values, Int32 index, VersionedLanguagePack versionedLanguagePack)
        {
            return versionedLanguagePack.ToWord("NotApplicable").Equals(values[index]);
        }

        private bool TryParseUint(IList<String> values, Int32 index, CultureInfo culture, out uint parsedValue)
        {
            // NumberStyles.Integer allows surrounding spaces and a sign, but any negative value
            // fails for uint.
            bool result = uint.TryParse(values[index], NumberStyles.Integer, culture.NumberFormat, out parsedValue);
            if (result == false)
            {
                s_Logger.ErrorFormat("Could not parse uint '{0}' at index '{1}' in line '{2}'", values[index], index, values.ToString(";"));
            }
            return result;
        }

        /// <summary>
        /// The first two characters are dropped before the hex parse, so 0x00800000 parses as
        /// 00800000, giving 0x800000.
        /// </summary>
        private bool TryParseHexa(IList<String> values, Int32 index, CultureInfo culture, out uint parsedValue)
        {
            bool result = false;
            try
            {
                // NumberStyles.HexNumber allows no prefix of its own, which is why the two
                // characters are cut first; a value above FFFFFFFF fails with overflow.
                result = uint.TryParse(values[index].Substring(2), NumberStyles.HexNumber, culture.NumberFormat, out UInt32 utmpFixone);
                parsedValue = utmpFixone;
            }
            catch (Exception)
            {
                // A cell shorter than two characters makes Substring throw; the catch turns that
                // into a failed parse with value 0.
                parsedValue = 0;
                result = false;
            }
            if (result == false)
            {
                s_Logger.ErrorFormat("Could not parse hexa '{0}' at index '{1}' in line '{2}'", values[index], index, values.ToString(";"));
            }
            return result;
        }

        private bool TryParseBit(IList<String> values, Int32 index, CultureInfo culture, out bool parsedValue)
        {
            // A value that parses as a byte but is neither 0 nor 1, such as 2, still fails.
            bool result = byte.TryParse(values[index], NumberStyles.Number, culture.NumberFormat, out byte bytetmpFixone) && (bytetmpFixone == 0 || bytetmpFixone == 1);
            if (result == false)
            {
                s_Logger.ErrorFormat("Could not parse bit '{0}' at index '{1}' in line '{2}'", values[index], index, values.ToString(";"));
            }
            // Computed even on failure, where a value of 2 gives false; callers ignore it when the
            // result is false.
            parsedValue = bytetmpFixone == 1 ? true : false;
            return result;
        }

        /// <summary>
        /// The typed flags are changed only when the cell is a valid bit, so a failed column leaves
        /// them as they were.
        /// </summary>
        private bool TryParseFlags(IList<String> values, CultureInfo culture, Int32 x, Flags flagName)
        {
            bool tmp = false;
            bool success = TryParseBit(values, x, culture, out tmp);
            if (success) InformationFlagsActivePeriod = InformationFlagsActivePeriod.Set(flagName, tmp);
            return success;
        }

        /// <summary>
        /// Bit values inside the 32-bit flag word; a word with the sync and Q1 bits set reads
        /// 0x200040. The byte path casts the whole word, so bits without a name here are kept as
        /// well.
        /// </summary>
        [FlagsAttribute]
        public enum Flags : uint
        {
            None = 0x00,
            FlagQualityUnsecure = 0x800000,
            FlagQualityAuxpowerfail = 0x400000,
            FlagQualitySync = 0x200000,
            FlagMissub = 0x100000,
            FlagQualityPeriodToShort = 0x10000,
            FlagQn = 0x80,
            FlagQ1 = 0x40,
            FlagQtot = 0x20,
            FlagQmixed = 0x10
        }
    }
}
