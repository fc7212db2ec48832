/*
 * Changes the device's passwords in two phases. Confirmation requires password protection to be on
 * and the display password check to pass, then takes new passwords from a dialog and hands one of
 * them to the PasswordProtectionHandler. Execute converts the three stored strings to 16-bit
 * numbers and writes them to the device, so it depends on Confirmation having returned true first.
 * A refusal or a cancelled dialog marks the status as cancelled.
 */
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Utils;
using System;
using System.Windows.Forms;
using FeedbackHandler = Siemens.Automation.PMC.Utils.FeedbackHandler;

namespace Siemens.Automation.PMC.Business.Devices.PAC1600.Action
{
    public class ChangePassword : PAC1600DeviceAction
    {
        private readonly PasswordProtectionHandler m_PasswordProtectionHandler;
        private string m_GeneralPassword;
        private string m_UserLevelPassword;
        private string m_AdvancedLevelPassword;

        public ChangePassword(Device device, string actionText)
            : base(device, actionText)
        {
            m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
        }

        protected override bool Confirmation()
        {
            if (PasswordProtected)
            {
                if (!CheckDisplayPassword())
                {
                    Status.IsCancelled = true;
                    return false;
                }
            }
            else
            {
                FeedbackHandler.Show(PMC.Properties.Resource.PasswordManagementNotEnabled, "",
                    PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning);
                Status.IsCancelled = true;
                return false;
            }

            // need to ask to get new general password
            var setPasswordDialog = new SetPasswordDialog(this, IsTwoLevelDisplayPassword(),
                getFirstPassword(), getSecondPassword());

            if (setPasswordDialog.ShowDialog() != DialogResult.OK)
            {
                Status.IsCancelled = true;
                return false;
            }

            m_GeneralPassword = setPasswordDialog.RemotePassword;
            // An empty entry becomes "0" because Convert.ToUInt16 throws on an empty string, so a
            // blank remote password is written as 0. The same applies to the two level passwords
            // below.
            m_GeneralPassword = m_GeneralPassword == "" ? "0" : m_GeneralPassword;

            m_UserLevelPassword = setPasswordDialog.UserLevelPassword;
            m_UserLevelPassword = m_UserLevelPassword == "" ? "0" : m_UserLevelPassword;

            m_AdvancedLevelPassword = setPasswordDialog.AdvancedLevelPassword;
            m_AdvancedLevelPassword = m_AdvancedLevelPassword == "" ? "0" : m_AdvancedLevelPassword;

            // In two-level mode the handler gets the advanced password, otherwise the general one,
            // together with the dialog's save and reuse choices.
            if (IsTwoLevelDisplayPassword())
            {
                m_PasswordProtectionHandler.SetPassword(m_AdvancedLevelPassword, setPasswordDialog.SavePassword, setPasswordDialog.ReusePassword);
            }
            else
            {
                m_PasswordProtectionHandler.SetPassword(m_GeneralPassword, setPasswordDialog.SavePassword, setPasswordDialog.ReusePassword);
            }

            return true;
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(50.0);
            // Convert.ToUInt16 throws for text that is not a decimal number from 0 to 65535.
            // Progress advances 50 before the write and 50 after it.
            this.ChangePassword(Convert.ToUInt16(m_GeneralPassword), Convert.ToUInt16(m_UserLevelPassword), Convert.ToUInt16(m_AdvancedLevelPassword));
            ProgressBarDialog.PerformStep(50.0);
        }
    }
}
