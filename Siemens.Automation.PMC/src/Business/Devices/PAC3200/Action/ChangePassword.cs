/*
 * Changes the device password. Confirmation shows SetPasswordDialog prefilled with the stored
 * password, puts the old password entered there on the Device, and keeps the new password and the
 * save and reuse choices. Execute validates the old password, writes old and new password and the
 * protection flag to the device, and passes the new password to the handler to store only if that
 * write succeeds.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using NodaTime;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action
{
    public class ChangePassword : PAC3200DeviceAction
    {
        private readonly PasswordProtectionHandler m_PasswordProtectionHandler;
        private string m_NewPassword;
        private bool m_SavePassword;
        private bool m_ReusePassword;
        

        public ChangePassword(Device device, string actionText) : base(device, actionText)
        {
            m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
        }

        protected override bool Confirmation()
        {
            var dialog = new SetPasswordDialog(this, m_PasswordProtectionHandler.GetPassword());
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                // In quiet mass operations a declined dialog finishes this device instead of
                // cancelling the whole action.
                if (IsQuiet)
                    Status.IsFinishedForMassOp = true;
                else
                    Status.IsCancelled = true;
                return false;
            }
            Device.Password = dialog.OldPassword;
            m_NewPassword = dialog.NewPassword;
            m_SavePassword = dialog.SavePassword;
            m_ReusePassword = dialog.ReusePassword;
            return true;
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(50f);
            if (PasswordValidation(Device.Password) != PasswordValidationResult.Valid)
            {
                // Clears the rejected password so it is not reused for later requests.
                Device.Password = null;
                return;
            }

            var passwordProtected = (ushort)(PasswordProtected ? 1 : 0);
            const ushort address = 0xFF0F;
            // Six registers: zero, old password, zero, new password, zero, protection flag.
            // Convert.ToUInt16 needs numeric text up to 65535, so "1234" becomes 1234, and other
            // text throws.
            var data = new[] { (ushort)0, Convert.ToUInt16(Device.Password), (ushort)0, Convert.ToUInt16(m_NewPassword), (ushort)0, passwordProtected };
            if (SendToDevice(new Address(address), new ActionCommand(data)))
            {
                m_PasswordProtectionHandler.SetPassword(m_NewPassword, m_SavePassword, m_ReusePassword);
            }
            ProgressBarDialog.PerformStep(50f);
        }
    }
}
