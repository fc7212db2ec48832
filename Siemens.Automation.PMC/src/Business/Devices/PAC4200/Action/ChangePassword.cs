using System;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    /// <summary>
    /// Change password
    /// </summary>

    [Serializable]
    public class ChangePassword : PAC4200DeviceAction
    {
        #region Members
        private readonly PasswordProtectionHandler m_PasswordProtectionHandler;
        private string m_NewPassword;
        private bool m_SavePassword;
        private bool m_ReusePassword;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="device">Parent business object</param>
        /// <param name="actionText">Text that is used during execution of this action, e. g. in progress bar. For user feedback.</param>
        public ChangePassword(Device device, string actionText) :
            base(device, actionText)
        {
            m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
        }

        #endregion

        #region methods

        /// <summary>
        /// Opens change password dialog, gets a new password from the user and sets it
        /// </summary>
        /// <returns>bool: True = OK; False = User cancelled</returns>
        protected override bool Confirmation()
        {
            // The dialog is seeded with the stored password. The old password the user enters is
            // kept in Device.Password for validation in Execute.
            SetPasswordDialog changePasswordDialog = new SetPasswordDialog(this, m_PasswordProtectionHandler.GetPassword());

            if (changePasswordDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                // In quiet (mass) operations, a cancel marks the action as finished rather than
                // cancelled.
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

            Device.Password = changePasswordDialog.OldPassword;
            m_NewPassword = changePasswordDialog.NewPassword;
            m_SavePassword = changePasswordDialog.SavePassword;
            m_ReusePassword = changePasswordDialog.ReusePassword;
            return true;
        }

        /// <summary>
        /// Implements the main body of the device action.
        /// 
        /// 1. Validates the current password of the device.
        /// 2. Changes the password of the Measurement Device
        /// </summary>
        public override void Execute()
        {
            ProgressBarDialog.PerformStep(50);
            // An invalid old password is cleared from the device, so it is not used again.
            if (!(PasswordValidation(Device.Password, 0, 0) == PasswordValidationResult.Valid))
            {
                Device.Password = null;
                return;
            }
            // The new password must be numeric and fit in a ushort (0 to 65535), otherwise Convert
            // throws. The stored password is updated only when the device accepts the change.
            if (this.ChangePassword(((PAC4200ModbusRequestProcessor)ModbusRequestProcessor).CurrentPassword, Convert.ToUInt16(m_NewPassword)))
            {
                m_PasswordProtectionHandler.SetPassword(m_NewPassword, m_SavePassword ,m_ReusePassword);
            }
            ProgressBarDialog.PerformStep(50);
        }

        #endregion
    }
}
