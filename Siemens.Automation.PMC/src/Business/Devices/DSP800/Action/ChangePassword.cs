/*
 * Changes the DSP800 access password in two phases. Confirmation collects the old password, new
 * password and the save and reuse choices from a dialog into fields. Execute first checks the old
 * password against the device, then sends the set-password command, and only on success hands the
 * new password to the shared protection handler.
 */
using log4net;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.DSP800.Action
{
    [UsedImplicitly]
    public class ChangePassword : DSP800DeviceAction
    {
        private readonly PasswordProtectionHandler m_PasswordProtectionHandler;

        private string m_NewPassword;
        private bool m_SavePassword;
        private bool m_ReusePassword;
        public ChangePassword(Device device, string actionText) : base(device, actionText)
        {
            m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
        }

        /// <summary>
        /// A dialog that is not closed with OK stops the action. In quiet mode it is marked
        /// finished for the mass operation, otherwise cancelled. On OK, the old password goes onto
        /// the device and the other dialog values are kept for Execute.
        /// </summary>
        protected override bool Confirmation()
        {
            SetPasswordDialog dlg = new SetPasswordDialog(this, m_PasswordProtectionHandler.GetPassword());
            if (dlg.ShowDialog() != DialogResult.OK)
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
            Device.Password = dlg.OldPassword;
            m_NewPassword = dlg.NewPassword;
            m_SavePassword = dlg.SavePassword;
            m_ReusePassword = dlg.ReusePassword;
            return true;
        }

        public override void Execute()
       {
           // Progress moves in two steps of 50, one before and one after the device exchange, so a
           // completed run ends at 100.
           ProgressBarDialog.PerformStep(50);
           // If the old password is rejected, it is cleared from the device and nothing is sent.
           if (PasswordValidation(Device.Password, 0, 0) != PasswordValidationResult.Valid)
           {
               Device.Password = null;
               return;
           }
           Tuple<IAddress, ActionCommand> addressCommandPair = DeviceCommandFactory.CreateSetPassword(this, PasswordProtected, m_NewPassword);
           // The handler stores the new password only after the device accepts it, so a failed
           // send leaves the stored password unchanged.
           if (SendToDevice(addressCommandPair.Item1, addressCommandPair.Item2))
           {
               m_PasswordProtectionHandler.SetPassword(m_NewPassword, m_SavePassword, m_ReusePassword);
           }
           ProgressBarDialog.PerformStep(50);
       }
    }
}
