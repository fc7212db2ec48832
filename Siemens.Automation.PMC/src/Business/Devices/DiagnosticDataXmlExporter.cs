/*
 * Asks the user for an .xlog target file and, only when the dialog returns OK, writes the
 * diagnostic data there as an XML document and then offers to open the export; any other result
 * writes nothing.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using System.IO;
    using System.Xml.Linq;
    using System.Windows.Forms;
    using Siemens.Automation.PMC.Utils;
    using Siemens.Automation.PMC.Properties;

    internal class DiagnosticDataXmlExporter
    {
        public static void SaveDiagnosticData(DiagnosticData diagnosticData, string deviceType)
        {
            string text;
            int exportNumber;

            DialogResult fileDialogResult = FeedbackHandler.ShowSaveFileDialog(new FileDialogOptions { DefaultExt = "xlog", Filter = Resource.FileFilterDiagnosticData + " (*.xlog)|*.xlog", Title = Resource.ExportDiagnosticDataDialogTitle }, deviceType, out text, out exportNumber);
            if (fileDialogResult == DialogResult.OK)
            {
                // FileMode.Create overwrites an existing file; the stream is disposed before the
                // open dialog, so the file is closed by then.
                using (var fileStream = new FileStream(text, FileMode.Create))
                {
                    XDocument xDocument = DiagnoseDataExportXmlFile.CreateDiagnoseDataExportXmlFile(diagnosticData);
                    xDocument.Save(fileStream);
                }

                FeedbackHandler.ShowOpenExportDialog(text);
            }
        }
    }
}
