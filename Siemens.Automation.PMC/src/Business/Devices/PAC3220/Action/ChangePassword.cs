/*
 * Changes the device password. A dialog collects the old and new passwords and the save and reuse
 * choices. Execute validates the old password, then writes a six-word command that carries both
 * passwords and the protection bits. Only if that write succeeds does PasswordProtectionHandler
 * store the new password with the chosen options.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class ChangePassword : PAC3220DeviceAction
    {
        private readonly PasswordProtectionHandler m_PasswordProtectionHandler;
        private string m_NewPassword;
        private bool m_SavePassword;
        private bool m_ReusePassword;

        public ChangePassword(Device device, string actionText)
            : base(device, actionText)
        {
            m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
        }

        /// <summary>
        /// The dialog is prefilled with the password the handler currently holds. Declining it ends
        /// the action as finished in mass operations, or as cancelled otherwise.
        /// </summary>
        protected override Boolean Confirmation()
        {
            var setPasswordDialog = new SetPasswordDialog(this, m_PasswordProtectionHandler.GetPassword());
            if (setPasswordDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                if (IsQuiet)
                {
                    Status.IsFinishedForMassOp = true;
                }
                else
                {
                    Status.IsCancelled = true;
                }
                return false;
            }
            // The entered old password becomes Device.Password, so that Execute validates it and
            // includes it in the command.
            Device.Password = setPasswordDialog.OldPassword;
            m_NewPassword = setPasswordDialog.NewPassword;
            m_SavePassword = setPasswordDialog.SavePassword;
            m_ReusePassword = setPasswordDialog.ReusePassword;
            return true;
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(50);
            // An old password that fails validation is cleared from the device, and nothing is
            // written.
            if (PasswordValidation(this.Device.Password) != PasswordValidationResult.Valid)
            {
                Device.Password = null;
                return;
            }

            // Bit 0 means display protection and bit 1 means Modbus protection. Example: both set
            // gives 1 + 2 = 3.
            ushort iProtection = 0;
            if (DisplayProtected)
            {
                iProtection += 1;
            }
            if (ModbusProtected)
            {
                iProtection += 2;
            }
            const UInt16 address = 65295;

            // Layout is zero, old password, zero, new password, zero, protection bits. Both
            // passwords must parse as numbers from 0 to 65535, or Convert.ToUInt16 throws.
            var content = new UInt16[]
                {
                    0,
                    Convert.ToUInt16(this.Device.Password),
                    0,
                    Convert.ToUInt16(m_NewPassword),
                    0,
                    iProtection
                };

            // Writing is refused only when both the General and the Password scopes fail.
            if (!(CheckWriteProtection(WriteProtectionScopes.General)) &&
                !(CheckWriteProtection(WriteProtectionScopes.Password)))
            {

                this.Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
                return;
            }

            // The new password and its save/reuse options are kept only when the device accepted
            // the write.
            if (SendToDevice(new Address(address), new ActionCommand(content)))
            {
                m_PasswordProtectionHandler.SetPassword(m_NewPassword, m_SavePassword, m_ReusePassword);
            }
            
            ProgressBarDialog.PerformStep(50);
        }
    }
}
