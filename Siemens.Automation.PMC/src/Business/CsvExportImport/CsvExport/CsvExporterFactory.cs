/*
 * Creates CSV exporters with the given separator and version, keeping default culture and header
 * writing.
 */
namespace Siemens.Automation.PMC.Business.CsvExportImport.CsvExport
{
    public class CsvExporterFactory : ICsvExporterFactory
    {
        public ICsvExporter Create(string separator = null, string version = null)
        {
            return new CsvExporter(version, separator: separator);
        }
    }
}
