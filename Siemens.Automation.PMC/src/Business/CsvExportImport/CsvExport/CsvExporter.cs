using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.CsvExportImport.CsvExport
{
    /// <summary>
    ///     The class that provides csv data writing and saving of a csv file.
    /// </summary>
    public class CsvExporter : ICsvExporter
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The first row is the header when one was requested, so it is padded and written like any
        /// other row.
        /// </summary>
        private readonly List<IEnumerable<string>> m_Rows;
        private readonly string m_Separator;
        private ICsvStreamWriter m_CsvStreamWriter;
        private string m_LastFileName;
        private readonly CsvCommonHeader m_CommonHeader;

        public CsvExporter(string version = null, CultureInfo culture = null, string separator = null, bool writeHeader = true)
        {
            m_Separator = separator;
            m_Rows = new List<IEnumerable<string>>();
            // A header is only added when a version is given; writeHeader false suppresses it even
            // then.
            if (version!=null && writeHeader)
            {
                m_CommonHeader = new CsvCommonHeader(version, culture);
                AddRow(m_CommonHeader.GetElements());
            }
        }

        /// <summary>
        /// Gets the separator written in CSV file at nth position.
        /// </summary>
        /// <value>separator string</value>
        public string Separator 
        { 
            get { return m_Separator;  }
        }

        /// <summary>
        /// Returns 0 without a header, otherwise 4.
        /// </summary>
        public int GetHeaderColumnCount()
        {
            if (m_CommonHeader == null)
            {
                return 0;
            }

            return m_CommonHeader.GetElements().Count();
        }

        /// <summary>
        ///     Adds values for one entire row [ e,g. an array assigning column:=index]
        /// </summary>
        /// <param name="row">References to the elements associated to one row.</param>
        public void AddRow(IEnumerable<string> row)
        {
            m_Rows.Add(row);
        }

        /// <summary>
        /// Exports the data of the CSV file at nth position and opens it
        /// </summary>
        /// <param name="fileName">path and name of the export csv file</param>
        /// <param name="append">indicates if the file shall be appended or overwritten if already existing.</param>
        public void Export(string fileName, bool append = false)
        {
            // The open dialog appears only after a write that threw no IOException.
            if (ExportSilent(fileName, append))
            {
                ShowOpenExportDialog(fileName);
            }
        }

        /// <summary>
        /// Exports the data of the CSV file at nth position
        /// </summary>
        /// <param name="fileName">path and name of the export csv file</param>
        /// <param name="append">indicates if the file shall be appended or overwritten if already existing.</param>
        public bool ExportSilent(string fileName, bool append = false)
        {
            try
            {
                // Rows are padded to the widest row, e.g. rows of 4 and 2 cells both get 4, so
                // every line has the same number of separators.
                int maxElementsPerLine = GetMaxElements();

                // The writer stays referenced after disposal; other exceptions than IOException
                // propagate without logging.
                using (var writer = m_CsvStreamWriter = new CsvStreamWriter(fileName, append, m_Separator))
                {
                    foreach (var line in m_Rows)
                    {
                        m_CsvStreamWriter.WriteLine(PadLine(line, maxElementsPerLine));
                    }
                }
            }
            catch (IOException fileWriteException)
            {
                s_Logger.ErrorFormat("Cannot write to {0}: {1}", fileName, fileWriteException);
                // The write failure is shown to the user in addition to being logged, and the
                // result is false.
                FeedbackHandler.Show(string.Format(Resource.ErrorMsgAccessDenied_CAT_MESSAGE, fileName), "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
                return false;
            }
            // Recorded only after a successful write so the dialog with no name opens the last
            // exported file.
            m_LastFileName = fileName;

            return true;
        }

        public void ShowOpenExportDialog(string fileName = null)
        {
            FeedbackHandler.ShowOpenExportDialog(fileName ?? m_LastFileName);
        }

        public void Clear()
        {
            m_Rows.Clear();
            if (m_CommonHeader != null)
            {
                AddRow(m_CommonHeader.GetElements());
            }
        }

        protected int GetMaxElements()
        {
            // Enumerates every row once to count it; an empty exporter gives 0 and no padding.
            return m_Rows.Any() ? m_Rows.Max(x => x.Count()) : 0;
        }

        protected static IEnumerable<string> PadLine(IEnumerable<string> data, int columns)
        {
            var dataList = new List<string>(data);
            var fill = columns - dataList.Count;

            // A negative fill from a row longer than columns adds nothing; rows are never
            // truncated.
            for (int i = 0; i < fill; ++i)
            {
                dataList.Add(string.Empty);
            }
            return dataList;
        }
    }
}
