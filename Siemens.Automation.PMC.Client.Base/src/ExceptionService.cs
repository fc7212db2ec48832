/*
 * Logs exceptions and messages through log4net and shows them in one shared modal error dialog.
 * Before each ShowDialog call, the code sets the dialog's short message, its detail text and
 * whether the details pane starts open. The public display methods return the dialog's
 * DialogResult. ShowMessageAndDetails moves itself onto the dialog's thread with Invoke when
 * needed. ShowMessageAndDetailsAfterRemoteCall lets a BackgroundWorker's completion handler open
 * the dialog instead of the caller.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Reflection;


namespace Siemens.Automation.PMC.Client.Base
{
    public class ExceptionService
    {
        static readonly log4net.ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// One dialog instance is created with the class and reused by every call, so each call
        /// must reset all its fields first, or text from an earlier error would still be shown.
        /// </summary>
        static frmExceptions frm = new frmExceptions();

        #region private
        #endregion

        #region public

        static public void HandleException(Exception exception)
        {
            logger.Error("System throws Error", exception);
        }

        static public void HandleException(String message, Exception exception)
        {
            logger.Error(message, exception);
        }

        static public ClientException CreateClientException()
        {
            return new ClientException();
        }
        static public ClientException CreateClientException(String message)
        {
            return new ClientException(message);
        }
        static public ClientException CreateClientException(String message, Exception ex)
        {
            return new ClientException(message);
        }

        /// <summary>
        /// Must not be called asynchonously.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        static public DialogResult Show(Exception exception)
        {
            HandleException(exception);

            // The details pane starts collapsed, but the full ToString text, with type and stack
            // trace, is still available in it.
            frm.ShowDetails = false;
            
            frm.ErrorMsg = exception.Message;
            frm.DetailedErrorMsg = exception.ToString();

            return frm.ShowDialog();
        }

        /// <summary>
        /// Must not be called asynchonously.
        /// </summary>
        /// <param name="userMessage"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        static public DialogResult Show(String userMessage, Exception exception)
        {
            // Logged with the caller's message rather than the fixed text that the one-argument
            // overload uses.
            HandleException(userMessage, exception);

            frm.ShowDetails = false;

            frm.ErrorMsg = userMessage;
            frm.DetailedErrorMsg = exception.ToString();

            return frm.ShowDialog();
        }

        public static void ShowMessageAndDetailsAfterRemoteCall(string userMessage, string userDetails, Exception exception, bool showDetails)
        {
            // Stored in this order because the completion handler unpacks these values by index.
            ArrayList arguments = new ArrayList();
            arguments.Add(userMessage);
            arguments.Add(userDetails);
            arguments.Add(exception);
            arguments.Add(showDetails);
            
            // DoWork only passes the arguments through, so the worker just hands them to
            // RunWorkerCompleted. That event is raised through the synchronization context current
            // at RunWorkerAsync. The method returns at once, and the dialog's result is dropped.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(DoNothing);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ShowMessageAndDetailsAfterRemoteCall);
            worker.RunWorkerAsync(arguments);

                

        }
        public static void DoNothing(object sender, DoWorkEventArgs e)
        {
            e.Result = e.Argument;
        }

        public static void ShowMessageAndDetailsAfterRemoteCall(object sender, RunWorkerCompletedEventArgs e)
        {
            ArrayList arguments = e.Result as ArrayList;

            ShowMessageAndDetails((string)arguments[0], (string)arguments[1], (Exception)arguments[2], (bool)arguments[3]);
        }


        /// <summary>
        /// Must not be called asynchonously. Will always call ExceptionForm.Invoke in order to show error message modal!
        /// </summary>
        private delegate DialogResult ShowMessageAndDetailsDelegate(string userMessage, string userDetails, Exception exception, bool showDetails);
        static public DialogResult ShowMessageAndDetails(string userMessage, string userDetails, Exception exception, bool showDetails)
        {
            // The dialog is a control, so ShowDialog has to run on the thread that created it.
            if (frm.InvokeRequired)
            {
                ShowMessageAndDetailsDelegate frmDelegate = ShowMessageAndDetails;

                // Invoke blocks until the re-entered call on the dialog's thread takes the else
                // branch and returns, then passes its DialogResult back.
                return (DialogResult)(frm.Invoke(frmDelegate, userMessage, userDetails, exception, showDetails));
            }
            else
            {
                // Logged at Warn, unlike the Show overloads. Without an exception, the details
                // text is logged as a second entry.
                if (exception != null)
                {
                    logger.Warn(userMessage, exception);
                }
                else
                {
                    logger.Warn(userMessage);
                    logger.Warn(userDetails);
                }

                // Unlike the Show overloads, the caller decides whether the details pane starts
                // open.
                frm.ShowDetails = showDetails;

                //be sure that the text fields are set for _every_ call
                frm.ErrorMsg = userMessage;
                frm.DetailedErrorMsg = userDetails;

                return frm.ShowDialog();
            }
        }
        /// <summary>
        /// Must not be called asynchonously.
        /// </summary>
        /// <param name="userMessage"></param>
        /// <returns></returns>
        static public DialogResult Show(String userMessage)
        {
            logger.Error(userMessage);

            frm.ShowDetails = false;

            frm.ErrorMsg = userMessage;
            // Details are cleared, and the details pane starts collapsed.
            frm.DetailedErrorMsg = "";

            return frm.ShowDialog();
        }
        #endregion
    }
}
