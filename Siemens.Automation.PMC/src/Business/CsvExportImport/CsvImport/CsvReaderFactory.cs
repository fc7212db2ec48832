namespace Siemens.Automation.PMC.Business.CsvExportImport.CsvImport
{
    /// <summary>
    /// The factory for creating a <see cref="CsvStreamReader"/> object.
    /// </summary>
    public class CsvReaderFactory : ICsvReaderFactory
    {
        /// <summary>
        /// Creates an instance of the <see cref="CsvStreamReader"/> object.
        /// </summary>
        /// <param name="fileName">The name of the csv file.</param>
        /// <returns>The CSV stream reader object.</returns>
        public ICsvStreamReader Create(string fileName)
        {
            // Returns null when the file cannot be opened; callers must check for it.
            return CsvStreamReader.Create(fileName);
        }
    }
}
