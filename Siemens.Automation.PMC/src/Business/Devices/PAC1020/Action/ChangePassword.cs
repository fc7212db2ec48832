/*
 * Runs a password change as a device action. Confirmation shows a dialog prefilled from the
 * password handler. It puts the old password on Device.Password and keeps the new password and the
 * save and reuse flags in fields. Execute relies on those fields: it validates the old password
 * and reads the PasswordProtection registers. It then writes a six-word action command to address
 * 0xFF0F and, only if that write succeeds, passes the new password to the handler.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020.Action {
    public class ChangePassword : PAC1020DeviceAction {
        /// <summary>
        /// Created with this action; it supplies the dialog's initial password and receives the new
        /// password after a successful write.
        /// </summary>
        private readonly PasswordProtectionHandler m_PasswordProtectionHandler;

        private string  m_NewPassword;
        private bool    m_SavePassword;
        private bool    m_ReusePassword;

        /// <summary>
        /// Holds the second word of the PasswordProtection read, which Execute sends back as the
        /// last word of the command.
        /// </summary>
        private ushort passwordProtectionValue { get; set;}

        public ChangePassword(Device device, string actionText) : base(device, actionText)
        {
            m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
        }

        protected override bool Confirmation()
        {
            var changePasswordDialog = new SetPasswordDialog(this, m_PasswordProtectionHandler.GetPassword());
            // Any result other than OK aborts; quiet runs are marked finished for the mass
            // operation instead of cancelled.
            if (changePasswordDialog.ShowDialog() != DialogResult.OK) {
                if (IsQuiet) {
                    Status.IsFinishedForMassOp = true;
                }
                else {
                    Status.IsCancelled = true;
                }
                return false;
            }
            // The old password goes onto the device because Execute validates it and sends it in
            // the command.
            Device.Password = changePasswordDialog.OldPassword;
            m_NewPassword = changePasswordDialog.NewPassword;
            m_SavePassword = changePasswordDialog.SavePassword;
            m_ReusePassword = changePasswordDialog.ReusePassword;
            return true;
        }

        public override void Execute() {
            // A password that fails validation is cleared from the device, and nothing is read or
            // written.
            if (PasswordValidation(Device.Password, 0, 0) != PasswordValidationResult.Valid) {
                Device.Password = null;
                return;
            }

            var current = Master.ReadHoldingRegisters((IAddress) Device.ParameterSetProperties.Get<IAddress>("PasswordProtection"));
            // Status copies the read's call state; anything other than Finished stops before the
            // write.
            Status.SetFromCallStateEnum(current.CallState);
            if (current.CallState != CallStateEnum.Finished) {
                return;
            }
            
            passwordProtectionValue = current.Result[1];

            // Convert.ToUInt16 throws for text that is not a number or is above 65535, so "70000"
            // raises OverflowException here.
            var mbactionWritePassword = new ActionCommand(0, // 0x00 change Password (Both Old & New) 
                Convert.ToUInt16(Device.Password),          // 0x01
                0,                                          // 0x02 RFU 0  
                Convert.ToUInt16(m_NewPassword),            // 0x03
                0,                                          // 0x04 RFU 0
                passwordProtectionValue                     // 0x05
            );

            // The handler is updated only when SendToDevice reports success.
            if (SendToDevice(new Address((ushort)0xFF0F), mbactionWritePassword)) {
                // Save password ?
                m_PasswordProtectionHandler.SetPassword(m_NewPassword, m_SavePassword, m_ReusePassword);
            }
           
        }
    }
}
