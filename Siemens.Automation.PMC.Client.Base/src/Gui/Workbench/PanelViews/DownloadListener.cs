/*
 * Receives download log messages and progress values through .NET remoting and passes them to the
 * trace presenter and the main form. Deriving from MarshalByRefObject lets a remote caller hold a
 * reference to this object and call into it, and the lease override keeps that reference valid.
 */
using System;
using System.Runtime.Remoting;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    public class DownloadListener : MarshalByRefObject, Siemens.Automation.PMC.Base.Interfaces.IDownloadListener
    {
        private Siemens.Automation.PMC.Client.Base.Gui.Presenter.TracePresenter tracePresenter;
        private MainForm mainForm;

        /// <summary>
        /// Constructor
        /// </summary>
        public DownloadListener(TracePresenter newTracePresenter, MainForm form)
        {
            this.tracePresenter = newTracePresenter;
            this.mainForm = form;
        }

        /// <summary>
        /// Keeps the remoted listener alive without a lease
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // A null lease never expires, so remoting does not disconnect this listener during a
            // long download.
            return null;
        }
        
        #region IDownloadListener Members

        public void OnNewLogMessage(LogMessage newMessage)
        {
            // Every message goes to the trace view, including those whose text is blank.
            tracePresenter.AddLogMessage(newMessage);

            // Save message to download monitoring dialog
            if ((newMessage.Text != null) && (!newMessage.Text.Trim().Equals("")))
            {
                // Only text with non-whitespace characters reaches the download dialog and the
                // status bar.
                this.mainForm.DownloadMessageUpdate(newMessage.Text);
                this.mainForm.StatusBar_ShowText(newMessage.Text);
            }

            // Is it an error message
            if (newMessage.Type == MessageCategoryTypeEnum.Error)
            {
                // An error message clears both download flags, but only while a download dialog
                // exists.
                if (this.mainForm.FrmDownloadRunning != null)
                {
                    // Close dialog
                    this.mainForm.DownloadDialogOpen = false;
                    this.mainForm.DownloadIsRunning = false;
                }
            }
        }

        public void OnNewProgress(double progress)
        {
            // Convert.ToInt32 rounds half to even, so 42.5 shows as 42 and 43.5 as 44.
            this.mainForm.ProgressBar_SetValue(Convert.ToInt32(progress));
        }

        #endregion

    }
}
