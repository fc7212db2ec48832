/*
 * Changes the device's remote, user level and advanced level passwords. Confirmation shows a
 * dialog prefilled with the current values and keeps the entries in fields; Execute then writes
 * them as 16-bit numbers. Execute depends on Confirmation having run first, because it reads only
 * those fields.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Action
{
    public class ChangePassword : ATC6500DeviceAction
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
            m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
        }

        protected override bool Confirmation()
        {
            var setPasswordDialog = new SetPasswordDialog(this, GetRemotePassword(), GetUserPassword(), GetAdvancedPassword());
            var result = setPasswordDialog.ShowDialog();
            // Any result other than OK, such as closing the dialog, marks the action cancelled and
            // skips Execute.
            if (result != DialogResult.OK)
            {
                Status.IsCancelled = true;
                setPasswordDialog.Dispose();
                return false;
            }
            m_RemotePassword = setPasswordDialog.RemotePassword;
            m_UserLevelPassword = setPasswordDialog.UserLevelPassword;
            m_AdvancedLevelPassword = setPasswordDialog.AdvancedLevelPassword;
            m_SavePassword = setPasswordDialog.SavePassword;
            m_ReusePassword = setPasswordDialog.ReusePassword;
            setPasswordDialog.Dispose();
            // On a protected device the stored password is checked before the new values are
            // handed over.
            if (PasswordProtected)
            {
                CheckRemotePassword(Device.Password);
            }
            // The handler receives the new remote password together with the save and reuse
            // choices from the dialog.
            m_PasswordProtectionHandler.SetPassword(m_RemotePassword, m_SavePassword, m_ReusePassword);
            return true;
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(50);
            // Convert.ToUInt16 throws FormatException for non-digits and OverflowException above
            // 65535, e.g. "1234" becomes 1234; the two steps of 50 bracket the write.
            ChangePassword(Convert.ToUInt16(m_RemotePassword), Convert.ToUInt16(m_UserLevelPassword), Convert.ToUInt16(m_AdvancedLevelPassword));
            ProgressBarDialog.PerformStep(50);
        }
    }
}
