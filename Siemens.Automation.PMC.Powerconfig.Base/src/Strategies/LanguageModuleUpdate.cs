/*
 * Handles the "LanguageModuleUpdate" command: the user picks a .bin file, whose path is stored as
 * the "NewFilePath" parameter, and then confirms the update for the device. Execute runs
 * ExecActionAndWait on a worker thread while the calling thread polls it every 100 ms and advances
 * the status bar progress bar, until the worker ends or Action.Timeout has passed and it is
 * aborted. FinalizeAction then reports the outcome in the status bar and a message box; unlike the
 * other strategies shown, it raises no finished event.
 */
using System;
using System.Threading;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Powerconfig.Base;
using Siemens.Automation.PMC.Properties;

using log4net;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
	[CommandNames(new String[] {"LanguageModuleUpdate"})]
	internal class LanguageModuleUpdate : DeviceActionStrategy
	{
       
		/// <summary>
		/// ctor
		/// </summary>
		/// <param name="action"></param>
		public LanguageModuleUpdate(IDeviceAction action, Device dev) : base(action, dev) { }


        protected override bool PrepareAction()
        {
            if (!base.PrepareAction())
            {
                return false;
            }

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.RestoreDirectory = true;
            dialog.DefaultExt = "bin";
            dialog.Filter = "Language Update File (*.bin) | *.bin";

            // Cancelling the file dialog returns false before the confirmation question is asked,
            // so no parameter is set.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                setParameter("NewFilePath", dialog.FileName);
            }
            else
            {
                return false;
            }

            // Only Yes returns true; the question text is formatted with the device name.
            return MessageBox.Show(String.Format(Resources.PconfLanguageModuleUpdateConfirmationQuestion, Device.Name), Action.LocalizedName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

        }
        /// <summary>
        /// This uses the PconfStatusbarPresenter to display the progress of the action.
        /// In the status bar a progressbar from manually increased from 0 to 100 procent while the thread has
        /// not finished and the maximum progress time is not reached.
        /// This method should be overriden if the action needs another behaviour.
        /// </summary>
        public override void Execute()
        {
            // When Action.Prepare fails, Execute returns before touching the cursor or the status
            // bar.
            if (!Action.Prepare())
            {
                return;
            }

            bool isPreconditionOK;
            try
            {
                // A missing action parameter is logged and rethrown as a plain Exception with the
                // same localized message; this happens before the wait cursor is set.
                isPreconditionOK = PrepareAction();
            }
            catch (ActionParameterNotFoundException ex)
            {
                logger.Error(string.Format(Resources.DeviceActionParameterNotPresent, ex.Param));
                throw new Exception(string.Format(Resources.DeviceActionParameterNotPresent, ex.Param));
            }

            PconfStatusbarPresenter statusbar = PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.StatusBar) as PconfStatusbarPresenter;
            System.Windows.Forms.Cursor oldCursor = System.Windows.Forms.Cursor.Current;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            if (isPreconditionOK)
            {
                bool isAborted = false;

                Thread ExecAction = new Thread(new ThreadStart(ExecActionAndWait));
                // The worker thread takes over the UI culture so that resources it loads are
                // localized the same way as the UI.
                ExecAction.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                DateTime stopTime = System.DateTime.Now;
                // The deadline is the start time plus Action.Timeout; a 30 s timeout allows about
                // 300 polls of 100 ms before the abort.
                stopTime = stopTime.Add(Action.Timeout);

                ExecAction.Start();

                while (true)
                {
                    // Join returns true once the worker has ended, so isAborted stays true only
                    // while it is still running; after a timeout it remains true even if the
                    // worker then finishes within AbortTimeout.
                    isAborted = !ExecAction.Join(100);
                    if (isAborted == false)
                    {
                        break;
                    }

                    if (stopTime < System.DateTime.Now)
                    {
                        // The worker is aborted and then given up to Action.AbortTimeout to end
                        // before the loop is left.
                        ExecAction.Abort();
                        ExecAction.Join(Action.AbortTimeout);
                        break;
                    }

                    // The progress bar advances one step for each 100 ms poll in which the worker
                    // is still running.
                    statusbar.IncrementProgressBarValue();
                }

                statusbar.StopProgressBar();

                try
                {
                    FinalizeAction(isAborted);
                }
                catch (ActionParameterNotFoundException ex)
                {
                    logger.Error(string.Format(Resources.DeviceActionParameterNotPresent, ex.Param));
                    throw new Exception(string.Format(Resources.DeviceActionParameterNotPresent, ex.Param));
                }
            }

            System.Windows.Forms.Cursor.Current = oldCursor;
            // This second StopProgressBar call also covers the path where the user declined, in
            // which the loop never ran.
            statusbar.StopProgressBar();
        }


        protected override void FinalizeAction(bool Aborted)
        {
            DisplayStatusBarText(Resources.PconfLanguageModuleUpdatedMessage, Aborted);

            // The success box appears only when wasSuccessful is set and the worker was not
            // aborted by the timeout.
            if (wasSuccessful && Aborted == false)
            {
                MessageBox.Show(Resources.PconfLanguageModuleUpdatedMessage, Action.LocalizedName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(GetFailedInfo(), Action.LocalizedName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }          
	}
}
