/*
 * Creates a table exporter sized in rows and columns for one target file.
 */
namespace Siemens.Automation.PMC.Business.CsvExportImport.CsvExport
{
    internal interface ICsvTableExporterFactory
    {
        ICsvTableExporter Create(int rows, int columns, string fileName, string separator = null, string version = null, bool append = false);
    }
}
