/*
 * Reads CSV line by line as field arrays and exposes its separator.
 */
namespace Siemens.Automation.PMC.Business.CsvExportImport.CsvImport
{
    public interface ICsvStreamReader : System.IDisposable
    {
        string[] ReadLine();
        string Separator { get; }
    }
}
