/*
 * Classifies an imported load-profile CSV as format 1.2, 1.1 or 1.0 and splits it into an
 * identifier, data rows and the last object id. The constructor tries the format checks in the
 * order 1.2, 1.1, 1.0, so any importer with a common header is handled as 1.2 whatever its rows
 * hold. Each branch compares the header shape with the expected column names, sets HeaderCorrupted
 * and returns early on a mismatch, and otherwise reads the identifier and data rows and sets
 * DataCorrupted when a row has too few cells. For 1.0 files the culture is recovered by matching
 * the first header cell against localized resource strings.
 */
using Siemens.Automation.PMC.Business.CsvExportImport;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Siemens.Automation.PMC.Business.LoadProfile
{
    public class LoadProfileReader
    {
        /// <summary>
        /// Cultures that GuessCulture tries, in this order; the first one whose localized string
        /// equals the header cell wins.
        /// </summary>
        private static readonly List<CultureInfo> m_SupportedCulturesBeforeV34 = new List<CultureInfo>()
        {
            new CultureInfo("en-GB"),
            new CultureInfo("de-DE"),
            new CultureInfo("zh-HANS"),
        };

        /// <summary>
        /// Public header cell counts per format and data version; the constructor's literal checks
        /// (2 or 4 for 1.1, 1 or 4 for 1.2) use the same numbers.
        /// </summary>
        public const int c_FormatVersion11DataVersion10_HeaderColumnCount = 2;
        public const int c_FormatVersion11DataVersion13_HeaderColumnCount = 4;

        public const int c_FormatVersion12DataVersion10_HeaderColumnCount = 1;
        public const int c_FormatVersion12DataVersion13_HeaderColumnCount = 4;

        public LoadProfileFormatVersion FormatVersion
        {
            get;
            private set;
        }

        public LoadProfileId LoadProfileId { get; private set; }

        public List<string[]> Data { get; private set; }

        public uint LastOid { get; private set; }

        public bool DataCorrupted { get; private set; }

        public bool HeaderCorrupted { get; private set; }

        public LoadProfileReader(ICsvImporter csvImporter, LoadProfileType loadProfileType)
        {
            // The 1.2 check must come first, since a 1.2 file could also pass the row-based 1.1 or
            // 1.0 checks.
            if (IsFormatVersion_1_2(csvImporter))
            {
                this.FormatVersion = LoadProfileFormatVersion.Version_1_2;
                var secondLine = csvImporter.GetRow(1);
                // Only 1.2 files depend on loadProfileType: energy profiles use the default column
                // set, all others the 1.2 set.
                var expectedColumnNames = (loadProfileType == LoadProfileType.LoadProfileEnergy ? ReadLoadProfileColumns.GetColumnNames() : ReadLoadProfileColumns.GetColumnNames(LoadProfileFormatVersion.Version_1_2)).ToList();

                // one line is version number + length, otherwise, we have to read all 4 values (itemCount only happens in PCU DATA)
                this.HeaderCorrupted = (csvImporter.GetRow(0).Count(x => x.Trim() != string.Empty) != 1 && csvImporter.GetRow(0).Count(x => x.Trim() != string.Empty) != 4) || secondLine.Length != expectedColumnNames.Count;
                // An early return skips the LastOid step at the end, so LastOid stays 0 and Data
                // and LoadProfileId stay null.
                if (this.HeaderCorrupted) return;

                // The 1.2 identifier is built from the common header's culture plus cells (0,1) to
                // (0,3).
                this.LoadProfileId = LoadProfileId.Create(csvImporter.CommonHeader.Culture.ToString(), csvImporter.GetCellValue(0, 1), csvImporter.GetCellValue(0, 2), csvImporter.GetCellValue(0, 3));
                this.Data = csvImporter.GetRows(2, csvImporter.RowCount - 1);
                // A row is corrupted only when it has fewer non-null cells than expected columns;
                // extra cells are tolerated.
                this.DataCorrupted = this.Data.Any(x => x.Count(y => y != null) < expectedColumnNames.Count);
            }
            else
            if (IsFormatVersion_1_1(csvImporter))
            {
                this.FormatVersion = LoadProfileFormatVersion.Version_1_1;
                // In 1.1, row 0 feeds the identifier, row 1 is the version header and row 2 holds
                // the column headings.
                var secondLine = csvImporter.GetRow(2);
                var expectedColumnNames = ReadLoadProfileColumns.GetColumnNames(LoadProfileFormatVersion.Version_1_1).ToList();

                // one line is version number + length, otherwise, we have to read all 4 values (itemCount only happens in PCU DATA)
                this.HeaderCorrupted = (csvImporter.GetRow(1).Count(x => x.Trim() != string.Empty) != 2 && csvImporter.GetRow(1).Count(x => x.Trim() != string.Empty) != 4) || secondLine.Length != expectedColumnNames.Count;
                if (this.HeaderCorrupted) return;

                this.LoadProfileId = LoadProfileId.Create(csvImporter.GetCellValue(0, 0), csvImporter.GetRow(1));
                this.Data = csvImporter.GetRows(3, csvImporter.RowCount - 1);
                this.DataCorrupted = this.Data.Any(x => x.Count(y => y != null) < expectedColumnNames.Count);
            }
            else
            if (IsFormatVersion_1_0(csvImporter))
            {
                this.FormatVersion = LoadProfileFormatVersion.Version_1_0;
                // 1.0 files have no version row, so the culture comes from the text of the first
                // header cell.
                var cultureInfo = LoadProfileReader.GuessCulture(csvImporter.GetCellValue(0, 0), "TimestampActPeriod");

                if (cultureInfo.Equals(CultureInfo.InvariantCulture))
                {
                    // the first colum does not contain any known header value, this file is too old (before V1.0) or corrupt.
                    this.HeaderCorrupted = true;
                    this.DataCorrupted = true;

                    return;
                }

                var expectedColumnNames10 = ReadLoadProfileColumns.GetColumnNames(LoadProfileFormatVersion.Version_1_0).ToList();
                var expectedColumnNames11 = ReadLoadProfileColumns.GetColumnNames(LoadProfileFormatVersion.Version_1_1).ToList();

                // The header passes when its non-blank cell count matches either the 1.0 or the
                // 1.1 column set.
                this.HeaderCorrupted = csvImporter.GetRow(0).Count(x => x.Trim() != string.Empty) != expectedColumnNames10.Count && csvImporter.GetRow(0).Count(x => x.Trim() != string.Empty) != expectedColumnNames11.Count;
                if (this.HeaderCorrupted) return;

                this.LoadProfileId = new LoadProfileId(cultureInfo, string.Empty, string.Empty, Utils.PmcVersion.Parse("V000"));
                this.Data = csvImporter.GetRows(1, csvImporter.RowCount - 1);
                // Each row needs exactly 1.0 count + 2 or 1.1 count + 1 non-null cells; with 10
                // and 12 columns, rows of 12 or 13 cells pass and a row of 11 fails.
                this.DataCorrupted =
                    this.Data.Any(x =>
                        x.Count(y => y != null) != (expectedColumnNames10.Count + 2) &&
                        x.Count(y => y != null) != (expectedColumnNames11.Count + 1));
            }
            else
            {
                // No format matched; Data stays null, and GetLastOid depends on DataCorrupted
                // being set to avoid touching it.
                this.HeaderCorrupted = true;
                this.DataCorrupted = true;
            }

            // Reached only when no branch returned early; GetLastOid reads the FormatVersion and
            // Data set above.
            this.LastOid = this.GetLastOid();
        }

        private static bool IsFormatVersion_1_0(ICsvImporter csvImporter)
        {
            return csvImporter.RowCount >= 1 && !csvImporter.GetCellValue(1, 0).Contains("Version");
        }

        private static bool IsFormatVersion_1_1(ICsvImporter csvImporter)
        {
            // 1.1 needs at least three rows and the word Version in the first cell of row 1, the
            // same marker whose absence selects 1.0.
            return csvImporter.RowCount >= 3 && csvImporter.GetCellValue(1, 0).Contains("Version");
        }

        private static bool IsFormatVersion_1_2(ICsvImporter csvImporter)
        {
            return csvImporter.CommonHeader != null;
        }

        /// <summary>
        /// Returns 0 when data is corrupted or empty, the last row is too short, or its oid cell is
        /// not an unsigned integer.
        /// </summary>
        private uint GetLastOid()
        {
            if (this.DataCorrupted || !this.Data.Any())
            {
                return 0;
            }

            int oidColumnIndex = 0;

            switch (this.FormatVersion)
            {
                case LoadProfileFormatVersion.Version_1_0:
                case LoadProfileFormatVersion.Version_1_1:
                    // Older formats keep the oid in column 1; 1.2 and any unknown version use
                    // column 2.
                    oidColumnIndex = 1;
                    break;

                case LoadProfileFormatVersion.Version_1_2:
                default:
                    oidColumnIndex = 2;
                    break;
            }

            var lastRow = this.Data.Last();

            if (lastRow.Length <= oidColumnIndex)
            {
                return 0;
            }

            uint oid;
            if (!uint.TryParse(lastRow[oidColumnIndex], out oid))
            {
                return 0;
            }

            return oid;
        }

        /// <summary>
        /// Guess the culture for a value of type TimestampActPeriod
        /// </summary>
        protected static CultureInfo GuessCulture(string value, string resourceName)
        {
            // A ResourceManager lets each culture be queried explicitly instead of the current UI
            // culture.
            var resMgr = new System.Resources.ResourceManager(
                "Siemens.Automation.PMC.Properties.Resource",
                typeof(Siemens.Automation.PMC.Properties.Resource).Assembly);

            foreach (var culture in m_SupportedCulturesBeforeV34)
            {
                var cultureValue = resMgr.GetString(resourceName, culture);

                if (cultureValue != null && cultureValue.Equals(value))
                    return culture;
            }
            // InvariantCulture is the no-match signal; the constructor compares against it to
            // reject the header.
            return CultureInfo.InvariantCulture;
        }
    }
}
