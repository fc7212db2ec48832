using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.CsvExportImport.CsvExport
{
    /// <summary>
    /// Interface to provide csv write support (simple add line to the existing lines)
    /// </summary>
    public interface ICsvStreamWriter : System.IDisposable
    {
        /// <summary>
        /// Writes single line
        /// </summary>
        void WriteLine(IEnumerable<string> elements);
    }
}
