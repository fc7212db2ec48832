/*
 * Reads version 11 mass-parameterization files by reusing the version 10 parser. It takes the
 * culture and creation time from the importer's common header instead of from the file body. The
 * culture falls back to the current thread's culture when there is no header. The project name is
 * always empty.
 */
using Siemens.Automation.PMC.Business.CsvExportImport;

namespace Siemens.Automation.PMC.Business.MassParameterization.ExportImport
{
    internal class MassParameterizationFileParserStrategy_V11 : MassParameterizationFileParserStrategy_V10
    {
        internal MassParameterizationFileParserStrategy_V11(ICsvImporter importer)
            : base(importer)
        {
            // Layout: the device name is in row 0, communication parameters start in row 1, and
            // properties start in row 15.
            m_CoordinateProvider = new CoordinateProviderV11();
        }

        internal override System.Globalization.CultureInfo ReadCulture()
        {
            if (Importer.CommonHeader == null)
            {
                return System.Threading.Thread.CurrentThread.CurrentCulture;
            }

            return Importer.CommonHeader.Culture;
        }

        /// <summary>
        /// The culture argument is ignored, because the header already holds a parsed DateTime.
        /// </summary>
        internal override System.DateTime ReadCreationTime(System.Globalization.CultureInfo culture)
        {
            return Importer.CommonHeader.CreationTime;
        }

        internal override string ReadCreatorProjectName()
        {
            return "";
        }

        private class CoordinateProviderV11 : ICoordinateProvider
        {
            public int DeviceNameRow
            {
                get { return 0; }
            }

            public int CommunicationParametersRowStart
            {
                get { return 1; }
            }

            public int PropertiesRowStart
            {
                get { return 15; }
            }
        }
    }
}
