/*
 * Opens a CSV stream reader for the named file.
 */
namespace Siemens.Automation.PMC.Business.CsvExportImport.CsvImport
{
    public interface ICsvReaderFactory
    {
        ICsvStreamReader Create(string fileName);
    }
}
