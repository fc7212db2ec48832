using System.IO;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Utils
{
    public static class FileOperationHelpers
    {
        /// <summary>
        /// Lets the user pick a binary file (as DeviceAction.SaveToFile writes a log) and reads it; null when
        /// the user cancels.
        /// </summary>
        public static byte[] ReadBinaryFile(string title)
        {
            string path;
            if (FeedbackHandler.ShowOpenFileDialog(new FileDialogOptions { DefaultExt = "bin", Filter = "Binary Data (*.bin)|*.bin", Title = title }, out path) != DialogResult.OK)
            {
                return null;
            }
            return File.ReadAllBytes(path);
        }
    }
}
