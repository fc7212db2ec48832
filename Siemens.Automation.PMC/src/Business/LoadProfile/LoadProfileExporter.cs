/*
 * Writes a load profile collection to a CSV file. When the export type is not the enum's zero
 * value, two header rows come first: a device-id row and a row of localized column names. One data
 * row follows for each profile whose Oid is at least fromOid. The energy or power column set is
 * picked by the collection's ProfileType, and GetData must yield its values in the same order and
 * number as the matching ReadLoadProfileColumns list. Appending to an existing file happens only
 * for LoadProfileExportType.Append.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using Siemens.Automation.PMC.Business.CsvExportImport.CsvExport;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.LoadProfile
{
    public static class LoadProfileExporter
    {
        #region Public methods

        /// <summary>
        /// Exports as format Version_1_2; separator may be null. With fromOid left at 0, every
        /// profile is written, since Oid compares as unsigned.
        /// </summary>
        public static void Export(LoadProfiles loadProfiles, LoadProfileExportType exportType, CultureInfo culture, string fileName, string separator = null, uint fromOid = 0)
        {
            // Column keys from ReadLoadProfileColumns are resource names, and this manager turns
            // them into header text in the requested culture.
            var resourceManager = new ResourceManager("Siemens.Automation.PMC.Properties.Resource", typeof(Resource).Assembly);

            // The format tag is the enum member name, Version_1_2. The last argument is true only
            // when exportType is neither None nor the enum's zero value.
            var csvExporter = new CsvExporter(LoadProfileFormatVersion.Version_1_2.ToString(), culture, separator, exportType != LoadProfileExportType.None && exportType != default(LoadProfileExportType));
            if (exportType != default(LoadProfileExportType))
            {
                int columnCount = 0;
                IEnumerable<string> columnNamesToExport = null;
                // The id row starts with "#" followed by the id's three GetData cells: order ID,
                // serial number and firmware. LoadProfileId.Create reads these back from positions
                // 1 to 3.
                IEnumerable<string> measuringPointRow = (new List<string> { "#" }).Concat(loadProfiles.LoadProfileId.GetData());

                if (loadProfiles.ProfileType == LoadProfileType.LoadProfileEnergy)
                {
                    // Energy profiles use the parameterless column list of 11 names. Power
                    // profiles use the Version_1_2 list of 33 names, matching the format tag given
                    // to the exporter.
                    columnCount = ReadLoadProfileColumns.GetColumnNames().Count();
                    columnNamesToExport = ReadLoadProfileColumns.GetColumnNames().Select(x => resourceManager.GetString(x, culture)).ToList();
                }
                else
                {
                    columnCount = ReadLoadProfileColumns.GetColumnNames(LoadProfileFormatVersion.Version_1_2).Count();
                    columnNamesToExport = ReadLoadProfileColumns.GetColumnNames(LoadProfileFormatVersion.Version_1_2).Select(x => resourceManager.GetString(x, culture)).ToList();
                }
                // Pads the four-cell id row with empty cells to the header width. For energy that
                // is 11 - 4 = 7 empty cells; for power, 33 - 4 = 29.
                measuringPointRow = measuringPointRow.Concat(Enumerable.Repeat(String.Empty, columnCount - 4));
                csvExporter.AddRow(measuringPointRow);
                csvExporter.AddRow(columnNamesToExport);
            }

            foreach (var loadProfile in loadProfiles.Where(x => x.Oid >= fromOid))
            {
                // Each row is a lazy sequence from GetData. It is expanded whenever CsvExporter
                // enumerates it.
                csvExporter.AddRow(GetData(loadProfile, loadProfiles.ProfileType, culture));
            }

            csvExporter.Export(fileName, exportType == LoadProfileExportType.Append);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Yields one cell per column, in header order: 11 for energy and 33 for power. Numbers are
        /// formatted with the export culture.
        /// </summary>
        private static IEnumerable<string> GetData(LoadProfile loadProfile, LoadProfileType loadProfileType, CultureInfo culture)
        {
            yield return loadProfile.TimeStamp.ToString(culture);
            if (loadProfile.TimeZoneInfo == null)
            {
                // Without a time zone, the formatted timestamp cell holds the localized
                // not-applicable text.
                yield return Resource.NotApplicable;
            }
            else
            {
                // The stored UTC time is shifted by the zone's base offset only, so daylight
                // saving is not applied. For example, 10:00 UTC with a +01:00 base offset is
                // written as 11:00:00+01:00 by the ISO pattern below.
                var formattedTimeInfo = new DateTimeOffset(DateTime.SpecifyKind(loadProfile.UTCTimeStamp, DateTimeKind.Utc)).ToOffset(loadProfile.TimeZoneInfo.BaseUtcOffset);
                yield return formattedTimeInfo.ToString("yyyy-MM-dd'T'HH:mm:ssK", System.Globalization.CultureInfo.InvariantCulture);
            }
            yield return String.Format(culture, "{0}", loadProfile.Oid);

            if (loadProfileType == LoadProfileType.LoadProfileEnergy)
            {
                yield return loadProfile.ActiveEnergyImport.ToString(culture);
                yield return loadProfile.ActiveEnergyExport.ToString(culture);
                yield return loadProfile.ActiveEnergyImportTariff1.ToString(culture);
                yield return loadProfile.ActiveEnergyImportTariff2.ToString(culture);
                yield return loadProfile.ActiveEnergyExportTariff1.ToString(culture);
                yield return loadProfile.ActiveEnergyExportTariff2.ToString(culture);
                yield return String.Format(culture, "{0}", loadProfile.RealLoadProfilePeriodLengthActivePeriod);
                // Flag bytes are written as eight uppercase hex digits with a 0x prefix. For
                // example, 255 becomes 0x000000FF.
                yield return String.Format(culture, "0x{0:X8}", loadProfile.InformationFlagBytesActivePeriod);
            }
            else
            {
                yield return loadProfile.AvgActivePowerImportActivePeriod.ToString(culture);
                yield return loadProfile.AvgActivePowerExportActivePeriod.ToString(culture);
                yield return loadProfile.AvgReactivePowerImportActivePeriod.ToString(culture);
                yield return loadProfile.AvgReactivePowerExportActivePeriod.ToString(culture);
                yield return loadProfile.AvgApparentPowerActivePeriod.ToString(culture);

                yield return loadProfile.CumulatedActivePowerImportActivePeriod.ToString(culture);
                yield return loadProfile.CumulatedActivePowerExportActivePeriod.ToString(culture);
                yield return loadProfile.CumulatedReactivePowerImportActivePeriod.ToString(culture);
                yield return loadProfile.CumulatedReactivePowerExportActivePeriod.ToString(culture);
                yield return loadProfile.CumulatedApparentPowerActivePeriod.ToString(culture);

                yield return loadProfile.MaxValueActivePowerActivePeriod.ToString(culture);
                yield return loadProfile.MinValueActivePowerActivePeriod.ToString(culture);
                yield return loadProfile.MaxValueReactivePowerActivePeriod.ToString(culture);
                yield return loadProfile.MinValueReactivePowerActivePeriod.ToString(culture);
                yield return loadProfile.MaxValueApparentPowerActivePeriod.ToString(culture);
                yield return loadProfile.MinValueApparentPowerActivePeriod.ToString(culture);

                // PAC4200_1_0 data has no power factor or single-flag values, so those 11 cells
                // get the not-applicable text. This keeps the row at 33 cells.
                string notApplicable = Resource.NotApplicable;
                yield return loadProfile.Version == LoadProfileDataVersion.PAC4200_1_0 ? notApplicable : loadProfile.PowerFactorImport.ToString(culture);
                yield return loadProfile.Version == LoadProfileDataVersion.PAC4200_1_0 ? notApplicable : loadProfile.PowerFactorExport.ToString(culture);

                yield return String.Format(culture, "{0}", loadProfile.RealLoadProfilePeriodLengthActivePeriod);
                yield return String.Format(culture, "{0}", loadProfile.RealLoadProfileSubinterlLengthActivePeriod);
                yield return String.Format(culture, "0x{0:X8}", loadProfile.InformationFlagBytesActivePeriod);
                // The version check binds first: not-applicable for PAC4200_1_0, otherwise "1" or
                // "0" for whether the flag is set.
                yield return loadProfile.Version == LoadProfileDataVersion.PAC4200_1_0 ? notApplicable : loadProfile.InformationFlagsActivePeriod.HasFlag(LoadProfile.Flags.FlagQualityUnsecure) ? "1" : "0";
                yield return loadProfile.Version == LoadProfileDataVersion.PAC4200_1_0 ? notApplicable : loadProfile.InformationFlagsActivePeriod.HasFlag(LoadProfile.Flags.FlagQualityAuxpowerfail) ? "1" : "0";
                yield return loadProfile.Version == LoadProfileDataVersion.PAC4200_1_0 ? notApplicable : loadProfile.InformationFlagsActivePeriod.HasFlag(LoadProfile.Flags.FlagQualitySync) ? "1" : "0";
                yield return loadProfile.Version == LoadProfileDataVersion.PAC4200_1_0 ? notApplicable : loadProfile.InformationFlagsActivePeriod.HasFlag(LoadProfile.Flags.FlagMissub) ? "1" : "0";
                yield return loadProfile.Version == LoadProfileDataVersion.PAC4200_1_0 ? notApplicable : loadProfile.InformationFlagsActivePeriod.HasFlag(LoadProfile.Flags.FlagQualityPeriodToShort) ? "1" : "0";

                yield return loadProfile.Version == LoadProfileDataVersion.PAC4200_1_0 ? notApplicable : loadProfile.InformationFlagsActivePeriod.HasFlag(LoadProfile.Flags.FlagQn) ? "1" : "0";
                yield return loadProfile.Version == LoadProfileDataVersion.PAC4200_1_0 ? notApplicable : loadProfile.InformationFlagsActivePeriod.HasFlag(LoadProfile.Flags.FlagQ1) ? "1" : "0";
                yield return loadProfile.Version == LoadProfileDataVersion.PAC4200_1_0 ? notApplicable : loadProfile.InformationFlagsActivePeriod.HasFlag(LoadProfile.Flags.FlagQtot) ? "1" : "0";
                yield return loadProfile.Version == LoadProfileDataVersion.PAC4200_1_0 ? notApplicable : loadProfile.InformationFlagsActivePeriod.HasFlag(LoadProfile.Flags.FlagQmixed) ? "1" : "0";
            }
        }
        #endregion
    }
}
