/*
 * Resets a device password in two phases, as a strategy tied to the "ResetPassword" command name.
 * PrepareAction shows a modal dialog and, only when the user confirms with OK, stores the old and
 * new passwords as the "Password" and "NewPassword" parameters and keeps the new one in
 * ProvidedDevicePassword. FinalizeAction then reports the outcome in the status bar and a message
 * box, and raises the finished event.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base;
using Siemens.Automation.PMC.Properties;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Siemens.Automation.PMC.Powerconfig.Base;
using System.Xml.Serialization;
using System.IO.Ports;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Reporting;

namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
    /// <summary>
    /// Implements the strategy for resetting the device password
    /// </summary>
    [CommandNames(new string[] { "ResetPassword" })]
    class ResetPasswordStrategy :DeviceActionStrategy
    {
        #region Constructors
        public ResetPasswordStrategy(IDeviceAction action, Device dev) : base(action, dev) 
        {
        }
        #endregion

        #region methods
        /// <summary>
        /// Prepares execution of action by opening the password dialog
        /// </summary>
        /// <returns></returns>
        protected override bool PrepareAction() 
        {
            // The dialog is disposed on both the OK and the non-OK path before returning.
            SetPasswordDialog pwDialog = new SetPasswordDialog();
            pwDialog.ShowDialog();
            if (pwDialog.DialogResult == DialogResult.OK)
            {
                setParameter("Password", pwDialog.OldPassword);
                setParameter("NewPassword", pwDialog.NewPassword);                
                // The new password, not the old one, is kept as the provided password.
                ProvidedDevicePassword = pwDialog.NewPassword;
                pwDialog.Dispose();
                return true;
            }
            pwDialog.Dispose();
            // Any result other than OK, such as Cancel, sets no parameters and returns false.
            return false;
        }

        /// <summary>
        /// Reports the execution results of resetting the password
        /// </summary>
        /// <param name="Aborted">Flag specifying if the action was aborted</param>
        protected override void FinalizeAction(bool Aborted) 
        {
            // The same reset message is passed whether or not the action was aborted, together
            // with the Aborted flag.
            DisplayStatusBarText(Resources.PconfPasswordResetMessage, Aborted);
            
            if (wasSuccessful && !Aborted)
            {
                MessageBox.Show(Resources.PconfPasswordResetMessage, Resources.PconfResetPasswordActionName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            else
            {
                // Also shown when the action succeeded but was aborted, because success requires
                // both conditions.
                MessageBox.Show(GetFailedInfo(), Action.LocalizedName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            // Always raised; an aborted action is reported as not successful.
            FinishedEventArgs args = new FinishedEventArgs(Action, wasSuccessful && !Aborted);
            Fire_ActionFinishedEvent(args);
        }
        #endregion
    }
}
