using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.CsvExportImport.CsvExport
{
    /// <summary>
    /// Exporter that collects rows in memory and writes them as CSV, either through a dialog or
    /// silently.
    /// </summary>
    public interface ICsvExporter
    {
        /// <summary>
        /// Returns the count of columns.
        /// </summary>
        int GetHeaderColumnCount();

        /// <summary>
        /// Add a row.
        /// </summary>
        /// <param name="row">The row.</param>
        void AddRow(IEnumerable<string> row);

        /// <summary>
        /// Returns the separator.
        /// </summary>

        string Separator { get; }

        /// <summary>
        /// Export All Data
        /// </summary>
        /// <param name="fileName">The file Name.</param>
        /// <param name="append">if set to <c>true</c> [append] .</param>
        void Export(string fileName, bool append = false);

        /// <summary>
        /// Export silently
        /// </summary>
        /// <param name="fileName">The file Name.</param>
        /// <param name="append">if set to <c>true</c> [append] .</param>
        bool ExportSilent(string fileName, bool append = false);

        /// <summary>
        /// Opens ShowMessage and SaveFileDialog, collects user inputs and performs the proceeding tasks 
        /// </summary>
        void ShowOpenExportDialog(string fileName = null);

        /// <summary>
        /// Removes the collected rows. The header and separator are left as they are.
        /// </summary>
        void Clear();
    }
}
