/*
 * Reads a waveform CSV export into one integer list per column and then builds a Waveforms object
 * from those lists. LoadFromCsv must run first. It validates the file and walks the header rows
 * (optional Timestamp, then Triggerevent, Pretriggersetting and Generated) with GetLine, which
 * advances a shared row cursor. It then locates the column header row and hands every remaining
 * row to AddLine. ToWaveforms afterwards combines the collected fields into a Waveforms instance.
 * On any failure LoadFromCsv returns null instead of the parser.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Siemens.Automation.PMC.Business.CsvExportImport;
using Siemens.Automation.PMC.Business.CsvExportImport.CsvImport;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.VersionedLanguagePacks;

namespace Siemens.Automation.PMC.Controls.Cockpits.Waveform
{
    public class WaveformsParser
    {
        private int m_PretriggerSetting;
        private StringWithCultureInfo m_Trigger;
        private DateTime? m_Timestamp;
        private readonly List<List<int>> m_Values = new List<List<int>>();
        private string[] m_ValuesHeader;

        public WaveformsParser LoadFromCsv(string fileName = null)
        {
            if (fileName == null)
            {
                fileName = LoadCsvWaveFile();
            }

            if (fileName == null)
            {
                return null;
            }

            if (!CsvStreamReader.CanBeOpened(fileName))
            {
                FeedbackHandler.Trace(() => string.Format(Resource.WaveformFileIsOpenToWriteError_CAT_MESSAGE, fileName), null);
                return null;
            }

            try
            {
                var reader = CsvTableImporter.Create(fileName, new CsvReaderFactory());

                if (reader == null)
                {
                    return null;
                }

                // The first cell must start with "waveform" in any letter case; an empty table is
                // rejected before any cell is read.
                if (reader.RowCount == 0 || !reader.GetCellValue(0, 0).ToLower().StartsWith("waveform"))
                {
                    FeedbackHandler.Show(string.Format(Resource.ErrorMsgBadFileFormat_CAT_MESSAGE, fileName), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                    return null;
                }

                // Row 0 is the title row, so the cursor starts at 1; each GetLine call moves it
                // past every row it reads.
                int countOfStartLines = 1;
                string[] line;

                int timestampStartLine = countOfStartLines;
                line = GetLine("Timestamp", reader, ref countOfStartLines, 2);
                if (line == null)
                {
                    // Timestamp is optional: if neither of the next two rows holds it, the cursor
                    // is rewound so those rows are searched again for Triggerevent.
                    countOfStartLines = timestampStartLine;
                }
                // The first ten characters are skipped before parsing the date; a failed parse
                // leaves m_Timestamp null.
                if (line != null && line.Any() && DateTime.TryParse(line[0].Substring(10), out DateTime triggerTime))
                {
                    m_Timestamp = triggerTime;
                }

                // A missing Triggerevent row makes GetLine return null, and the indexing then
                // throws into the catch block.
                var triggerEvent = GetLine("Triggerevent", reader, ref countOfStartLines, 2)[0].Substring(13).Trim();

                line      = GetLine("Pretriggersetting", reader, ref countOfStartLines, 2);
                // The setting is the second space-separated token of the first cell; for example,
                // "Pretriggersetting 20" yields 20.
                m_PretriggerSetting = int.Parse(line[0].Split(' ')[1]);

                bool lineContainsValues;
                var  generatedByLine = line = GetLine("Generated", reader, ref countOfStartLines, 2);

                // The fourth cell names a culture; when it is empty, m_Trigger stays null and the
                // trigger text is not translated.
                if (!string.IsNullOrEmpty(generatedByLine[3]))
                {
                    var cultureInfo = new CultureInfo(generatedByLine[3]);

                    m_Trigger = VersionedLanguagePackFactory.Create(VersionedLanguagePackFactory.Name.Waveform, "V1.1", null).Translate(triggerEvent, cultureInfo);
                }

                // Skips rows until one starts with "I" or has exactly eight cells, and takes that
                // row as the column header; the rows after it are samples.
                do
                {
                    line = reader.GetRow(countOfStartLines++);
                    lineContainsValues = line != null && line.Count() == 8;
                } while (line != null && line.Any() && !line[0].StartsWith("I") && !lineContainsValues);

                AddValuesHeader(line);

                for (int i = countOfStartLines; i < reader.RowCount; i++)
                {
                    AddLine(reader.GetRow(i));
                }

                return this;
            }
            catch (Exception)
            {
                FeedbackHandler.Show(string.Format(Resource.ErrorMsgBadFileFormat_CAT_MESSAGE, fileName), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
            }

            return null;
        }

        /// <summary>
        /// Reads at most maxLines rows from startRowNum and returns the first one whose first cell
        /// starts with startingString, or null. The cursor is left after the last row read even on
        /// a miss, so a caller that wants to search those rows again must restore it.
        /// </summary>
        private static string[] GetLine(string startingString, ICsvImporter reader, ref int startRowNum, int maxLines = 2)
        {
            int count = 0;
            string[] reportStatement;

            do
            {
                reportStatement = reader.GetRow(startRowNum++);
                count++;
            } while (!reportStatement[0].StartsWith(startingString) && count < maxLines);

            if (!reportStatement[0].StartsWith(startingString))
            {
                return null;
            }

            return reportStatement;
        }

        public Waveforms ToWaveforms()
        {
            var waveforms = new Waveforms { PretriggerSetting = m_PretriggerSetting, TriggerTime = m_Timestamp, TriggerEvent = m_Trigger};

            for (int i = 0; i < m_ValuesHeader.Length; i++)
            {
                // The headers are enum names written by AddValuesHeader, so column i maps to the
                // i-th declared channel.
                Enum.TryParse(m_ValuesHeader[i], true, out WaveformChannels channel);
                // A column whose samples are all zero, or that has no samples (All is true on an
                // empty list), gets a Waveform with null Values.
                bool areValuesZero = m_Values[i].All(x => x == m_Values[i].First() && m_Values[i].First() == 0);

                waveforms.Add(areValuesZero ? new Waveform(channel, null) : new Waveform(channel, m_Values[i]));
            }

            return waveforms;
        }

        /// <summary>
        /// Looks for a fixed test file next to the executing assembly and returns null when it is
        /// absent, which stops LoadFromCsv.
        /// </summary>
        private string LoadCsvWaveFile()
        {
            var dir = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            var filename = Path.Combine(Path.GetDirectoryName(dir.LocalPath) + "\\Test.Unit\\Business\\_TestData\\", "waveform3.csv");

            if (File.Exists(filename))
            {
                return filename;
            }

            return null;
        }

        private void AddValuesHeader(string[] line)
        {
            // The header cells are overwritten with enum names in declaration order, so only the
            // header's cell count matters. One sample list is created per column, and a header
            // longer than the enum throws, which LoadFromCsv catches.
            m_ValuesHeader = line;
            var names = Enum.GetNames(typeof(WaveformChannels));

            for (int i = 0; i < m_ValuesHeader.Length; i++)
            {
                m_ValuesHeader[i] = names[i];
                m_Values.Add(new List<int>());
            }
        }

        private void AddLine(string[] line)
        {
            // Cells that are not integers, including blanks, become 0, and a row with more cells
            // than the header throws on m_Values[i].
            for (int i = 0; i < line.Length; i++)
            {
                if (!int.TryParse(line[i], out int value))
                {
                    value = 0;
                }

                m_Values[i].Add(value);
            }
        }
    }
}
