/*
 * Changes a device's password in two phases. Confirmation shows a dialog that collects the old
 * password, the new one and two flags, and stores them. Execute reads those stored values,
 * validates the old password, asks the device to switch to the new one, and on success passes the
 * new value and flags to the password protection handler.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
	using System;
	using System.Windows.Forms;
	using Business.PasswordHandling;
	using Controls;
	using Devices.PAC4200;
	using Devices.PAC4200.Modbus;

	public class ChangePassword: PAC3120DeviceAction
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

		#region Overriden methods

		protected override bool Confirmation()
		{
			// show dialog to edit password

			var dlg = new SetPasswordDialog(this, m_PasswordProtectionHandler.GetPassword());

			// If the dialog is dismissed, the action ends: in quiet mode it is marked finished for
			// the mass operation, otherwise it is marked cancelled.
			if(dlg.ShowDialog() != DialogResult.OK)
			{
				if(IsQuiet)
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
			ProgressBarDialog.PerformStep(50);

			// If the old password is invalid, the stored device password is cleared and the second
			// progress step is skipped.
			if(PasswordValidation(Device.Password, 0,0) != PasswordValidationResult.Valid)
			{
				Device.Password = null;
				return;
			}

			// The new password is converted to a 16-bit number, so text that is not numeric or is
			// above 65535 throws here.
			if (ChangePassword(((PAC4200ModbusRequestProcessor)ModbusRequestProcessor).CurrentPassword, Convert.ToUInt16(m_NewPassword)))
			{	
				m_PasswordProtectionHandler.SetPassword(m_NewPassword, m_SavePassword, m_ReusePassword);
			}
			ProgressBarDialog.PerformStep(50);
		}
		#endregion
	}
}
