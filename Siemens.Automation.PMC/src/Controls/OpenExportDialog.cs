using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Reports a finished export and offers to open the file or its folder.
    /// </summary>
    public class OpenExportDialog : SimpleDialog
    {
        public OpenExportDialog(string fileName)
        {
            Text = "Export";
            AddRow(new Label { Text = fileName, AutoSize = true });
            var openFile = AddRow(new Button { Text = "Open file", AutoSize = true });
            var openFolder = AddRow(new Button { Text = "Open folder", AutoSize = true });
            openFile.Click += (s, e) => Process.Start(fileName);
            openFolder.Click += (s, e) => Process.Start(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            CancelDialogButton.Visible = false;
            CancelButton = OkButton;
            // Enter confirms the message; the file is opened only on its own button
            ActiveControl = OkButton;
        }
    }
}
