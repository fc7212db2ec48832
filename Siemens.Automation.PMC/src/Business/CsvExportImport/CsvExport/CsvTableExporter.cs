using System;

using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.CsvExportImport.CsvExport
{
    internal class CsvTableExporterFactory : ICsvTableExporterFactory
    {
        /// <summary>
        /// Always uses the default exporter factory, so the exporter created here cannot be
        /// replaced.
        /// </summary>
        public ICsvTableExporter Create(int rows, int columns, string fileName, string separator = null, string version = null, bool append = false)
        {
            return new CsvTableExporter(rows, columns, fileName, separator, version, append, new CsvExport.CsvExporterFactory());
        }
    }

    internal class CsvTableExporter : ICsvTableExporter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CsvTableExporter"/> class.
        /// </summary>
        /// <param name="rows">Number of rows in the table.</param>
        /// <param name="requestedColumnCount">Number of columns in the table.</param>
        /// <param name="fileName">Name of the <see Cref="csv"/> file to be written.</param>
        /// <param name="separator">The used separator string.</param>
        /// <param name="version">The version of the file.</param>
        /// <param name="append">
        ///     indicates if the export shall be appended in csv file. If a corresponding file does not exist it will be created. 
        ///     If false, an existing file with same name will be overwritten silently!
        ///     If true, the data shall be appended in a csv file, related #Version must be set in order to evaluate if headline shall be added.
        /// </param>
        /// <param name="csvExporterFactory">The factory for CSV exporter objects.</param>
        internal CsvTableExporter(int rows, int requestedColumnCount, string fileName, string separator = null, string version = null, bool append = false, ICsvExporterFactory csvExporterFactory = null)
        {
            m_Version = version;
            m_Separator = separator;
            m_FileName = fileName;
            m_Append = append;
            m_IsDisposed = false;
            ICsvExporterFactory factory = (csvExporterFactory ?? new CsvExporterFactory());
            // The header row is added inside the exporter now, before any table row, and is always
            // first in the file.
            m_CsvExporter = factory.Create(m_Separator, m_Version);

            //Default case: requestedColumnCount(Max.columns-count over all lines) shall be used,
            //corrections due to #Versions column count will be made here.
            m_Table = new IndexedStringTable(rows, requestedColumnCount < m_CsvExporter.GetHeaderColumnCount()
                ? m_CsvExporter.GetHeaderColumnCount()
                : requestedColumnCount);
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CsvTableExporter"/> class with an empty table.
        /// </summary>
        /// <param name="requestedColumnCount">Number of columns in the table.</param>
        /// <param name="fileName">path and name of the export csv file</param>
        /// <param name="separator">The used separator string.</param>
        /// <param name="version">The version of the file.</param>
        /// <param name="append">indicates if the file shall be appended or overwritten if already existing.</param>
        /// <param name="csvExporterFactory">The factory for CSV exporter objects.</param>
        internal CsvTableExporter(int requestedColumnCount, string fileName, string separator = null, string version = null, bool append = false, ICsvExporterFactory csvExporterFactory = null)
            : this(0, requestedColumnCount, fileName, separator, version, append, csvExporterFactory)
        {
        }

        public void WriteCell(int row, int column, string value)
        {
            // Writes after disposal are ignored, as the data has already been exported.
            if (m_IsDisposed)
            {
                //View this instance as already disposed due to presumably extended using block.
                return;
            }

            m_Table.WriteCell(row, column, value);
        }

        /// <summary>
        /// Provides an access to seek for value in the internal table.
        /// </summary>
        /// <param name="columnWithKey">Column index of the value to search.</param>
        /// <param name="keyValue">Expected value</param>
        /// <param name="columnToEdit">Colum index to be modified if value is present.</param>
        /// <param name="valueToAdd">Value to add if key is found.</param>
        /// <returns>See <see cref="IndexedStringTable.EditRow"/></returns>
        public bool EditRow(int columnWithKey, string keyValue, int columnToEdit, string valueToAdd)
        {
            return m_Table.EditRow(columnWithKey, keyValue, columnToEdit, valueToAdd);
        }

        /// <summary>
        ///     Appends a empty row.
        /// </summary>
        public int AppendRow()
        {
            return m_Table.AppendRow();
        }

        /// <summary>
        ///     Appends a row to the csv.
        /// </summary>
        /// <param name="values">List of values that shall be read into the given array of strings</param>
        public int AppendRow(params string[] values)
        {
            // inline call of AppendRow(...) with int return value not possible,
            // since there are 2 signatures
            return m_Table.AppendRow(values);
        }

        /// <summary>
        /// Disposing is what writes the file: rows are handed over and exported once, and Export
        /// may show a dialog.
        /// </summary>
        public void Dispose()
        {
            if (m_IsDisposed)
            {
                return;
            }

            // Set first so a second Dispose call cannot export the rows twice.
            m_IsDisposed = true;
            m_Table.ForEach(x => m_CsvExporter.AddRow(x));
            // Rows are exported in table order, after the header held by the exporter.
            m_CsvExporter.Export(m_FileName, m_Append);
        }

        protected string m_Separator;
        private bool m_IsDisposed;
        private readonly string m_FileName;
        private readonly bool m_Append;
        private readonly IndexedStringTable m_Table;
        protected ICsvExporter m_CsvExporter;
        private string m_Version;
    }
}
