/*
 * Changes a PAC3200T password. Confirmation collects the old password, the new password and the
 * storage choices from a dialog. Execute checks the old password against the device and writes the
 * old password, the new password and the protection state in one command. On success it hands the
 * new password to the password protection handler. If the dialog is cancelled, a quiet action is
 * marked finished for mass operations; otherwise the action is marked cancelled.
 */
using System;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;


namespace Siemens.Automation.PMC.Business.Devices.PAC3200T.Action
{
	public class ChangePassword : PAC3200TDeviceAction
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

		protected override bool Confirmation()
		{
			var dlgPasswordChanging = new SetPasswordDialog((DeviceAction)this, m_PasswordProtectionHandler.GetPassword());

			if (dlgPasswordChanging.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				if (IsQuiet)
					Status.IsFinishedForMassOp = true;
				else
					Status.IsCancelled = true;

				return false;
			}

			Device.Password = dlgPasswordChanging.OldPassword;
			m_NewPassword = dlgPasswordChanging.NewPassword;
			m_SavePassword = dlgPasswordChanging.SavePassword;
			m_ReusePassword = dlgPasswordChanging.ReusePassword;
			return true;
		}


		public override void Execute()
		{
			ProgressBarDialog.PerformStep(50);

			if (PasswordValidation(Device.Password) != PasswordValidationResult.Valid)
			{
				// A rejected old password is cleared from the device and nothing is written.
				Device.Password = null;
				return;
			}

			ushort protectionState = (ushort)(PasswordProtected ? 2 : 0);
			ushort unitId = 0xFF0F;
			// Six registers: 0, old password, 0, new password, 0, protection state (2 when
			// protected, otherwise 0). Convert.ToUInt16 throws if the new password is not a number
			// from 0 to 65535.
			ushort[] data = new ushort[] { 0, Convert.ToUInt16(Device.Password), 0, Convert.ToUInt16(m_NewPassword), 0, protectionState };

			if (SendToDevice(new Address(unitId), new ActionCommand(data)))
				m_PasswordProtectionHandler.SetPassword(m_NewPassword, m_SavePassword, m_ReusePassword);

			ProgressBarDialog.PerformStep(50);
		}
	}
}
