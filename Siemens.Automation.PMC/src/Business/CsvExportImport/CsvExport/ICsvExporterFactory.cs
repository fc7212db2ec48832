/*
 * Builds CSV exporters; separator and version may be left null.
 */
namespace Siemens.Automation.PMC.Business.CsvExportImport.CsvExport
{
    public interface ICsvExporterFactory
    {
        ICsvExporter Create(string separator = null, string version = null);
    }
}
