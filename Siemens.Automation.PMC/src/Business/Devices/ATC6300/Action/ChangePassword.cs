/*
 * Changes the device's remote, user-level and advanced-level passwords in two steps. Confirmation
 * collects the new values from a dialog and hands the remote password to the protection handler,
 * and Execute sends all three to the device as 16-bit numbers. The values pass between the two
 * steps through the fields, so Execute depends on Confirmation having run and returned true.
 */
using System;
using log4net;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    public class ChangePassword : ATC6300DeviceAction
    {
        private readonly PasswordProtectionHandler m_PasswordProtectionHandler;
        private string m_RemotePassword;
        private string m_UserLevelPassword;
        private string m_AdvancedLevelPassword;
        private bool m_SavePassword;
        private bool m_ReusePassword;

        public ChangePassword(Device device, string actionText)
            : base(device, actionText)
        {
            // The handler is built around this action and later receives the new remote password
            // with the save and reuse choices.
            m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
        }

        protected override bool Confirmation()
        {
            SetPasswordDialog dialog = new SetPasswordDialog(this, GetRemotePassword(),GetUserPassword(), GetAdvancedPassword());
            // Any result other than OK marks the action cancelled and returns false before any
            // field is set.
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                Status.IsCancelled = true;
                dialog.Dispose();
                return false;
            }

            m_RemotePassword = dialog.RemotePassword;
            m_UserLevelPassword = dialog.UserLevelPassword;
            m_AdvancedLevelPassword = dialog.AdvancedLevelPassword;
            m_SavePassword = dialog.SavePassword;
            m_ReusePassword = dialog.ReusePassword;
            dialog.Dispose();

            // With protection on, the stored device password is checked before the new remote
            // password reaches the handler.
            if(PasswordProtected)
            {
                this.CheckRemotePassword(Device.Password);
            }

            m_PasswordProtectionHandler.SetPassword(m_RemotePassword, m_SavePassword, m_ReusePassword);
            return true;
        }

        override public void Execute()
        {
            ProgressBarDialog.PerformStep(50);
            // Convert.ToUInt16 throws FormatException for non-numeric text and OverflowException
            // above 65535, and turns a null string into 0. The progress bar advances 50 before and
            // 50 after the call.
            ChangePassword(Convert.ToUInt16(m_RemotePassword), Convert.ToUInt16(m_UserLevelPassword), Convert.ToUInt16(m_AdvancedLevelPassword));
            ProgressBarDialog.PerformStep(50);
        }
    }
}
