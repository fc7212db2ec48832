/*
 * Runs one device action as a fixed sequence of steps. Execute asks the action to prepare,
 * collects a password when the action's parameters require one, then shows a modal blocking
 * dialog. A worker thread starts only once that dialog is shown. The worker runs the action on a
 * second thread limited by the action's timeout, and closes the dialog when it is done. After the
 * dialog returns, FinalizeAction reports the outcome and raises actionFinished. The wasSuccessful
 * flag is written on the innermost thread and read on the UI thread after the dialog closes.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using log4net;
using Dm = Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Powerconfig.Base.Dialogs;

namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
    /// <summary>
    /// Subclasses customise the flow by overriding PrepareAction, FinalizeAction or Execute, and
    /// can reuse the parameter, status bar and event helpers below.
    /// </summary>
    public abstract class DeviceActionStrategy
    {
        protected static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The event is backed by an explicit delegate field so that FinalizeAction and
        /// Fire_ActionFinishedEvent can invoke it; outside code can only subscribe and unsubscribe.
        /// </summary>
        private FinishedEventHandler actionFinishedHandler;
        public event FinishedEventHandler actionFinished
        {
            add { actionFinishedHandler += value; }
            remove { actionFinishedHandler -= value; }
        }

        protected PconfController pconfController;

        #region Member Variables

        /// <summary>
        /// Only DoAction assigns this flag, from the action's return value. A timed-out or throwing
        /// action leaves it unchanged, which is false unless an earlier run set it.
        /// </summary>
        protected bool wasSuccessful = false;
        private IDeviceAction action;
        private Device device;
        private string devicePwd = string.Empty;
        protected BlockingDialog blockingDlg;

        #endregion

        #region Constructor

        public DeviceActionStrategy(IDeviceAction action, Device dev)
        {
            this.action = action; this.device = dev;
            // The "as" cast leaves pconfController null if the workbench's controller is not a
            // PconfController; isConnected would then throw NullReferenceException.
            pconfController = WorkbenchSingleton.PconfController as PconfController;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Processes the required steps ahead of actual execution of the action.
        /// </summary>
        /// <returns>true if the preparation is success, false otherwise</returns>
        protected virtual bool PrepareAction()
        {
            // There are three outcomes. If no password is required, it returns true and leaves the
            // state unchanged. If a password session is active, its password is reused. Otherwise
            // a dialog is shown, and only a Yes result counts as success. A missing
            // PasswordRequired parameter throws ActionParameterNotFoundException, which Execute
            // turns into a plain Exception.
            if ((bool)getParameter<bool>("PasswordRequired"))
            {
                if (!PasswordSession.isActive())
                {
                    PasswordDialog passwordDialog = new PasswordDialog();
                    passwordDialog.ShowDialog();
                    if (passwordDialog.DialogResult == DialogResult.Yes)
                    {
                        setParameter("Password", passwordDialog.Password);
                        action.State = DeviceActionStateEnum.Executing;
                        ProvidedDevicePassword = passwordDialog.Password;
                        passwordDialog.Dispose();
                        return true;
                    }
                    else
                    {
                        passwordDialog.Dispose();
                        return false;
                    }
                }
                else
                {
                    setParameter("Password", PasswordSession.password);
                    action.State = DeviceActionStateEnum.Executing;
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Executes the perform stage of the action.
        /// </summary>
        /// 
        public virtual void Execute()
        {
            // If the action refuses to prepare, nothing is shown and no finished event is raised.
            if (!action.Prepare()) return;

            bool preparationStatus = false;
            try
            {
                preparationStatus = PrepareAction();
            }
            catch (ActionParameterNotFoundException ex)
            {
                logger.Error(string.Format(Properties.Resources.DeviceActionParameterNotPresent, ex.Param));
                // This is rethrown before the progress bar is started, so no status bar cleanup is
                // needed on this path.
                throw new Exception(string.Format(Properties.Resources.DeviceActionParameterNotPresent, ex.Param));
            }
            PconfStatusbarPresenter pconfStatusBarPresenter = PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.StatusBar) as PconfStatusbarPresenter;
            // The progress bar is started even when preparation failed. The final StopProgressBar
            // covers that case, so on the success path it is stopped twice.
            pconfStatusBarPresenter.StartProgressBar();

            if (preparationStatus)
            {

                // Show the blocking dialog
                this.blockingDlg = new BlockingDialog(action.LocalizedName);
                bool actionAborted = false;

                // execute the action and wait for it to finish
                System.Threading.Thread thr = new System.Threading.Thread(new System.Threading.ThreadStart(ExecActionAndWait));
                // Copies the UI culture so that localized resources used on the worker thread
                // match the user's language.
                thr.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                // started once the dialog shows, so that the action's end always finds the dialog to close
                this.blockingDlg.Shown += delegate { thr.Start(); };

                DialogResult dlgResult = this.blockingDlg.ShowDialog();
                // Only a dialog result of Abort counts as aborted; every other result reaches
                // FinalizeAction as not aborted.
                actionAborted = dlgResult == DialogResult.Abort;

                pconfStatusBarPresenter.StopProgressBar();
                // finalize the action and fire action finished event
                try
                {
                    FinalizeAction(actionAborted);
                }
                catch (ActionParameterNotFoundException ex)
                {
                    logger.Error(string.Format(Properties.Resources.DeviceActionParameterNotPresent, ex.Param));
                    throw new Exception(string.Format(Properties.Resources.DeviceActionParameterNotPresent, ex.Param));
                }
            }
            pconfStatusBarPresenter.StopProgressBar();
        }

        #endregion

        #region Private and Protected Methods


        /// <summary>
        /// Finalization of the execution of an action
        /// </summary>
        /// <param name="Aborted">indicates if Action was aborted by the user</param>

        protected virtual void FinalizeAction(bool Aborted)
        {
            // The failure branch shows the FeedbackInfoFail parameter as it is. It does not use
            // the localized fallback that GetFailedInfo applies.
            if (this.wasSuccessful && !Aborted)
            {
                MessageBox.Show("Action was succesful", "Action", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show((string)getParameter<string>("FeedbackInfoFail"), "Action", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // An aborted action is reported as not successful.
            FinishedEventArgs myArgs = new FinishedEventArgs(Action, wasSuccessful && !Aborted);
            if (actionFinishedHandler != null)
            {
                actionFinishedHandler(this, myArgs);
            }
        }

        /// <summary>
        /// Picks GetFailedInfo when the action failed or was aborted, and otherwise the caller's
        /// successMessage, then shows it in the status bar.
        /// </summary>
        protected void DisplayStatusBarText(string successMessage, bool Aborted)
        {
            var pconfStatusBarPresenter = PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.StatusBar) as PconfStatusbarPresenter;

            string message;
            if (!this.wasSuccessful || Aborted)
            {
                message = GetFailedInfo();
            }
            else
            {
                message = successMessage;
            }
            pconfStatusBarPresenter.DisplayLocalizedStatusBarText(message);
        }

        #endregion
        #region Protected Properties

        /// <summary>
        /// A static property, so it cannot be overridden; each call returns a new one-element
        /// array.
        /// </summary>
        public static string[] CommandNames
        {
            get
            {
                return new String[] { "N/A" };
            }
        }

        public IDeviceAction Action
        {
            get { return action; }
            protected set { action = value; }
        }

        public Device Device
        {
            get { return device; }
        }

        #endregion
        #region Public Properties

        public bool WasSuccessful
        {
            get { return wasSuccessful; }
        }

        public string ProvidedDevicePassword
        {
            get { return this.devicePwd; }
            set { this.devicePwd = value; }
        }

        /// <summary>
        /// The value is cast to T and then returned boxed as object, so callers cast again. A boxed
        /// true with T=bool returns true. A string "true" with T=bool throws
        /// WrongTypeOfActionParameterException(typeof(string), typeof(bool)). A null value with
        /// T=string returns null, but with T=bool the unboxing throws NullReferenceException, which
        /// is not caught here.
        /// </summary>
        public object getParameter<T>(string paramName)
        {
            object value = null;
            try
            {
                value = action.Parameters[paramName.ToString()].Value;
                return (T)value;
            }
            catch (KeyNotFoundException)
            {
                throw new ActionParameterNotFoundException(paramName);
            }
            catch (InvalidCastException)
            {
                throw new WrongTypeOfActionParameterException(value.GetType(), typeof(T));
            }
        }

        /// <summary>
        /// The value is stored without any type check. A missing key is logged and then surfaced as
        /// ActionParameterNotFoundException.
        /// </summary>
        protected void setParameter(string paramName, object value)
        {
            try
            {
                action.Parameters[paramName].Value = value;
            }
            catch (KeyNotFoundException knfe)
            {
                logger.Error(string.Format(Properties.Resources.DeviceActionParameterNotPresent, knfe.Message));
                throw new ActionParameterNotFoundException(paramName);
            }
        }

        /// <summary>
        /// Throws ActionParameterNotFoundException when the action has no PasswordRequired
        /// parameter.
        /// </summary>
        public bool PasswordRequired
        {
            get { return (bool)getParameter<bool>("PasswordRequired"); }
        }

        protected bool isConnected()
        {
            return pconfController.PconfTreePresenter.IsAnyDeviceConnected;
        }
        #endregion

        /// <summary>
        /// Executes the action within the action's timeout; if the action exceeds
        /// the timeout, the action is terminated. Closes the blocking dialog afterwards.
        /// </summary>
        protected void ExecActionAndWait()
        {
            // Starts as true, so if creating or starting the thread throws, the finally block
            // still closes the dialog as aborted.
            bool wasAborted = true;
            try
            {
                System.Threading.Thread thr = new System.Threading.Thread(new System.Threading.ThreadStart(DoAction));
                thr.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                thr.Start();
                // Start the thread and wait if necessary to Timeout
                wasAborted = !thr.Join(action.Timeout);
                if (wasAborted)
                {
                    // Abort raises ThreadAbortException inside DoAction, and the worker then waits
                    // at most AbortTimeout for it to unwind. The dialog is closed whether or not
                    // the thread has finished by then.
                    thr.Abort();
                    thr.Join(action.AbortTimeout);
                }
            }
            finally
            {
                // close the action dialog
                if (this.blockingDlg != null) this.blockingDlg.CloseIt(wasAborted);
            }
        }

        protected void DoAction()
        {
            try
            {
                // Runs on the inner worker thread. The result is read by FinalizeAction only after
                // the blocking dialog has closed.
                wasSuccessful = action.Execute();
            }
            catch (System.Threading.ThreadAbortException te)
            {
                // Catching ThreadAbortException does not stop the abort: the runtime raises it
                // again at the end of this block, so the thread still ends after logging.
                logger.Error(te.Message);
            }
            catch (Exception e)
            {
                // An action that throws (a communication error, say) is a failed action, not an
                // unhandled exception of this worker thread.
                logger.Error(e.Message);
            }
        }

        protected string GetFailedInfo()
        {
            string feedbackInfo = (string)getParameter<string>("FeedbackInfoFail");
            // An empty parameter falls back to a localized message that names the action. A null
            // value is not equal to string.Empty, so it is returned as is.
            if (feedbackInfo != string.Empty) return feedbackInfo;

            return string.Format(Properties.Resources.PconfDeviceActionFailedMessage, this.Action.LocalizedName);
        }

        /// <summary>
        /// Lets subclasses raise actionFinished with their own arguments, for example from an
        /// overridden FinalizeAction.
        /// </summary>
        protected void Fire_ActionFinishedEvent(FinishedEventArgs args)
        {
            if (this.actionFinishedHandler != null)
            {
                actionFinishedHandler(this, args);
            }
        }

    }
}
