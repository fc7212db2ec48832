/*
 * Changes the device password in one register write. Confirmation shows SetPasswordDialog with the
 * handler's stored password, puts the old password into Device.Password, and keeps the new
 * password and the save/reuse flags for Execute. Execute validates the old password, writes both
 * passwords with the protection argument, and passes the new password to the handler only after
 * the write succeeds.
 */
using System;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
	public class ChangePassword : PAC2200DeviceAction
	{
		private readonly PasswordProtectionHandler m_PasswordProtectionHandler;
		private string m_NewPassword;
		private bool m_SavePassword;
		private bool m_ReusePassword;

		public ChangePassword(Device device, string actionText)
			: base(device, actionText)
		{
			this.m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
		}

		protected override bool Confirmation()
		{
			var dialog = new SetPasswordDialog(this, this.m_PasswordProtectionHandler.GetPassword());
			if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				// A dismissed dialog counts as finished in a quiet mass operation but as cancelled
				// otherwise.
				if (this.IsQuiet)
				{
					this.Status.IsFinishedForMassOp = true;
				}
				else
				{
					this.Status.IsCancelled = true;
				}

				return false;
			}

			this.Device.Password = dialog.OldPassword;
			this.m_NewPassword = dialog.NewPassword;
			this.m_SavePassword = dialog.SavePassword;
			this.m_ReusePassword = dialog.ReusePassword;
			return true;
		}

		public override void Execute()
		{
			this.ProgressBarDialog.PerformStep(50);
			if (this.PasswordValidation(this.Device.Password, 0, 0) != PasswordValidationResult.Valid)
			{
				// After a failed validation, Device.Password is cleared, nothing is written and
				// progress stops after the first step.
				this.Device.Password = null;
				return;
			}

			// Calculate argument for Modbus address 65295 (0xFF0F):
			// add 1 if display should be password-protected,
			// add 2 if Modbus interface should be password-protected
			ushort arg = 0;
			if (this.DisplayProtected)
			{
				arg += 1;
			}

			if (this.ModbusProtected)
			{
				arg += 2;
			}

			ushort propertyAddress = 0xff0f;
			// Each password is the low word after a zero word, and Convert.ToUInt16 throws on a
			// non-numeric value or one over 65535. Example: old 1234, new 42, both protections
			// gives {0, 1234, 0, 42, 0, 3}.
			var payload = new ushort[] { 0, Convert.ToUInt16(this.Device.Password), 0, Convert.ToUInt16(this.m_NewPassword), 0, arg };
			if (this.SendToDevice(new Address(propertyAddress), new ActionCommand(payload)))
			{
				this.m_PasswordProtectionHandler.SetPassword(this.m_NewPassword, this.m_SavePassword, this.m_ReusePassword);
			}

			this.ProgressBarDialog.PerformStep(50);
		}
	}
}
