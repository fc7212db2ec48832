using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Utils
{
    public interface IFeedbackHandler
    {
        IFeedbackProgressToken CreateProgress(string title, bool isStoppable);

        void GotoCommunicationSettings(IProjectItemHandle handle);

        DialogResult Show(string message, string details, PmcFeedbackBoxButton buttons, PmcFeedbackBoxIcon icon, PmcFeedbackBoxAcceptButton acceptButton, DialogId dialogId, IProjectItemHandle handle);

        DialogResult ShowSaveFileDialog(FileDialogOptions saveFileDialogOptions, string fileNameDefault, out string fileName, out int selectionIndex);

        DialogResult ShowOpenFileDialog(FileDialogOptions openFileDialogOptions, out string fileName);

        DialogResult ShowOpenExportDialog(string filename);

        void Trace(Func<string> createMessage, Action selectedAction, Action doubleClickAction, Func<TraceMessageType> messageType);
    }

    public interface IFeedbackHandlerInit
    {
        void AddTrace(ITrace trace);

        void SetGotoCommunicationSettings(Action<IProjectItemHandle> runOnlineWizard);
    }

    public interface ITrace
    {
        void Trace(Func<string> createMessage, Action selectedAction, Action doubleClickAction, Func<TraceMessageType> messageType);
    }

    public class FileDialogOptions
    {
        public string DefaultExt { get; set; }

        public string Filter { get; set; }

        public string Title { get; set; }

        public string InitialDirectory { get; set; }
    }
}
