using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;

namespace PowerConfig.Tests
{
    /// <summary>Answers the program's dialogs as a user would (the files given, in turn) and keeps the messages it shows.</summary>
    internal class TestFeedback : IFeedbackHandler
    {
        public readonly Queue<string> FileNames = new Queue<string>();
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        public int Selection = 1;

        public TestFeedback(params string[] fileNames)
        {
            foreach (string fileName in fileNames)
                FileNames.Enqueue(fileName);
        }

        public IFeedbackProgressToken CreateProgress(string title, bool isStoppable) => new FeedbackProgressToken(title, isStoppable);
        public void GotoCommunicationSettings(IProjectItemHandle handle) { }

        public DialogResult Show(string message, string details, PmcFeedbackBoxButton buttons, PmcFeedbackBoxIcon icon, PmcFeedbackBoxAcceptButton acceptButton, DialogId dialogId, IProjectItemHandle handle)
        {
            Messages.Add(message);
            return Answer;
        }

        public DialogResult ShowSaveFileDialog(FileDialogOptions options, string fileNameDefault, out string fileName, out int selectionIndex)
        {
            selectionIndex = Selection;
            fileName = FileNames.Count > 0 ? FileNames.Dequeue() : null;
            return fileName == null ? DialogResult.Cancel : DialogResult.OK;
        }

        public DialogResult ShowOpenFileDialog(FileDialogOptions options, out string fileName)
        {
            fileName = FileNames.Count > 0 ? FileNames.Dequeue() : null;
            return fileName == null ? DialogResult.Cancel : DialogResult.OK;
        }

        public DialogResult ShowOpenExportDialog(string filename) => DialogResult.No;
        public void Trace(Func<string> createMessage, Action selectedAction, Action doubleClickAction, Func<TraceMessageType> messageType) => Messages.Add(createMessage());
    }
}
