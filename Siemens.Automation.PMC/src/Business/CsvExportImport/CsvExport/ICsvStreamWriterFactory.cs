/*
 * Creates a disposable CSV line writer for a file, optionally appending to it.
 */
namespace Siemens.Automation.PMC.Business.CsvExportImport.CsvExport
{
    public interface ICsvStreamWriterFactory
    {
        ICsvStreamWriter Create(string fileName, bool append = false, string separator = null);
    }
}
