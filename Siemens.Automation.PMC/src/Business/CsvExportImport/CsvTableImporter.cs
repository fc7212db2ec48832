using System;
using System.Collections.Generic;
using System.Linq;

using Siemens.Automation.PMC.Business.CsvExportImport.CsvImport;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.CsvExportImport
{
    /// <summary>
    /// Holds a CSV file's whole content in memory; the reader is drained in the constructor.
    /// </summary>
    public class CsvTableImporter : ICsvImporter
    {
        /// <summary>
        /// Returns an instance of <see cref="CsvTableImporter"/> that holds the complete data of a CSV file.
        /// </summary>
        /// <param name="fileName">The CSV file which data shall be taken over.</param>
        /// <param name="factory">The provider of CSV streamreader object.</param>
        /// <returns>Instance of <see cref="CsvTableImporter"/> that holds the complete data of a CSV file.</returns>
        public static CsvTableImporter Create(string fileName, ICsvReaderFactory factory)
        {
            // The reader is disposed when Create returns, so StreamReader on the result refers to
            // a closed reader whose ReadLine returns null.
            using (ICsvStreamReader reader = factory.Create(fileName))
            {
                return reader == null ? null : new CsvTableImporter(reader);
            }
        }

        protected StringTable DataTable;
        private readonly ICsvStreamReader m_StreamReader;

        /// <summary>
        /// Gets the stream reader that contains the data read from the CSV file.
        /// </summary>
        /// <value>The stream reader object.</value>
        public ICsvStreamReader StreamReader
        {
            get { return m_StreamReader; }
        }

        /// <summary>
        /// Gets the header of the CSV file ( indicated by #Version).
        /// </summary>
        /// <value>The header object.</value>
        public CsvCommonHeader CommonHeader
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the total number of read lines of the CSV file.
        /// </summary>
        /// <value>The number of CSV lines, 0 if the file could not be read.</value>
        public int RowCount
        {
            get { return DataTable == null ? 0 : DataTable.RowCount; }
        }

        /// <summary>
        ///     Constructs an instance of CsvTableImporter, where the CSV files content is taken over in a stringtable.
        /// </summary>
        /// <param name="streamReader">The reader instance to read from a CSV file.</param>
        protected CsvTableImporter(ICsvStreamReader streamReader)
        {
            m_StreamReader = streamReader;
            var lines = new List<string[]>();

            string[] line;
            while ((line = m_StreamReader.ReadLine()) != null)
            {
                lines.Add(line);
            }

            // The table width is the longest line, so shorter rows are narrower than the table. An
            // empty file gives an empty table, so RowCount is 0.
            DataTable = new StringTable(lines.Select(x => x.Length).DefaultIfEmpty().Max());

            // Only the first cell of the first line decides whether a header exists; a header line
            // with fewer than four cells becomes data.
            if (lines.Count > 0 && lines[0][0] == CsvCommonHeader.HeaderStartSign
                && lines[0].Length >= CsvCommonHeader.ElementCount)
            {     // header indicating line available

                CommonHeader = new CsvCommonHeader(lines[0][1], lines[0][2], lines[0][3]);
                // The header line is left out of the table, so row index 0 is the first data row
                // and RowCount excludes the header.
                lines.Skip(1).ForEach(x => DataTable.AppendRow(x));
            }
            else
            {      //no header indicating line 

                lines.ForEach(x => DataTable.AppendRow(x));
            }
        }

        /// <summary>
        /// Constructs an instance of <see cref="CsvTableImporter"/>, for scenarios, where the the parameter sets CSV data has to be extracted at first.
        /// E.g. Ipconfiguration being available twice in parameter set CSV data. 
        /// </summary>
        /// <param name="columnCount"></param>
        protected CsvTableImporter(int columnCount)
        {
            DataTable = new StringTable(columnCount);
        }

        /// <summary>
        ///     Returns the cell value at the zero-based row and column index.
        /// </summary>
        public string GetCellValue(int rowIndex, int columnIndex)
        {
            return DataTable.ReadCell(rowIndex, columnIndex);
        }

        /// <summary>
        ///     Returns the row at the zero-based index.
        /// </summary>
        public string[] GetRow(int rowIndex)
        {
            return DataTable.ReadRow(rowIndex).ToArray();
        }

        public List<string[]> GetRows(int rowIndexStart, int rowIndexEnd)
        {
            return DataTable.ReadRows(rowIndexStart, rowIndexEnd);
        }

        /// <summary>
        /// Returns true if at least one column in one row matches the searched value.
        /// </summary>
        /// <param name="value">searched value</param>
        /// <returns>cell found?</returns>
        public bool Contains(string value)
        {
            return DataTable.Contains(value);
        }
    }
}
