/*
 * Switches display and Modbus password protection on the device through one six-word write to
 * 0xff0f. In Silent mode, used by mass operations, confirmation, the password check and the
 * initial read are skipped, and SetProtection is sent with the device password. Otherwise Prepare
 * reads the current protection, the handler supplies confirmation and the requested flags, and
 * Execute writes them. When the requested Modbus flag differs from this action's ModbusProtected,
 * a waiting dialog runs on CheckProtection; if the user cancels, CancelChangeProtection writes the
 * action's own flags back.
 */
using System.Text;
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Properties;
using System;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
	[UsedImplicitly]
	public class EnableDisable : PAC2200DeviceAction, IProtectionCommand
	{
		private readonly PasswordProtectionHandler m_PasswordProtectionHandler;

		/// <summary>
		/// If <code>true</code>, the standard confirmation dialog and standard handling, after the change will be replaced
		/// by the handling used in mass operations.  
		/// Doesn't only make sense in combination with mass operations, though.  
		/// </summary>
		public bool Silent { get; set; }

		/// <summary>
		/// Sent as the last word in Silent mode, in the same slot where ChangeProtection puts 1 for
		/// display and 2 for Modbus protection.
		/// </summary>
		public ushort SetProtection { get; set; }

		public EnableDisable(Device device, string actionText)
			: base(device, actionText)
		{
			this.m_PasswordProtectionHandler = new PasswordProtectionHandler(this, true);
		}

		#region DeviceAction Overrides

		protected override bool Confirmation()
		{
			return this.Silent || this.m_PasswordProtectionHandler.EnableDisableConfirmation();
		}

		public override bool CheckPasswordRequirement()
		{
			if (this.Silent)
			{
				return true;
			}

			return base.CheckPasswordRequirement();
		}

		public override bool Prepare()
		{
			if (!this.Silent)
			{
				// Uses function code 3. Status takes the call state, anything but Finished stops
				// the action, and a nonzero second word sets PasswordProtected.
				var response = this.FunctionCaller.Read<ushort[]>(
					this.Master, 
					this.Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection"),
					ModbusFunctionCodes.ReadHoldingRegisters3);
				this.Status.SetFromCallStateEnum(response.CallState);

				if (response.CallState != CallStateEnum.Finished)
				{
					return false;
				}

				this.PasswordProtected = Convert.ToBoolean(response.Result[1]);
			}

			return true;
		}

		public override void Execute()
		{
			if (!this.Silent)
			{
				this.ChangeProtection();

				// On Cancel the old flags are written back, and if that write fails Execute ends
				// before progress reaches 100. Otherwise the handler's post-execute step runs.
				if (this.m_PasswordProtectionHandler.ModbusProtected != this.ModbusProtected)
				{
					if (this.WaitForUserInteraction() == DialogResult.Cancel)
					{
						if (!this.CancelChangeProtection())
						{
							return;
						}
					}
					else
					{
						this.m_PasswordProtectionHandler.EnableDisablePostExecute();
					}
				}
				else
				{
					this.m_PasswordProtectionHandler.EnableDisablePostExecute();
				}
			}
			else
			{
				// A null or empty password goes out as 0. The same password fills both slots, so
				// only the protection changes: "1234" with SetProtection 2 gives {0, 1234, 0,
				// 1234, 0, 2}.
				ushort password = string.IsNullOrEmpty(this.Device.Password)
							? (ushort)0
							: Convert.ToUInt16(this.Device.Password);
				this.SendToDevice(new Address(0xff0f), new ActionCommand(new ushort[] { 0, password, 0, password, 0, this.SetProtection }));
			}
			this.ProgressBarDialog.SetCurrentProgress(100);
		}

		#endregion DeviceAction Overrides

		private DialogResult WaitForUserInteraction()
		{
			bool displayPwProtected = this.m_PasswordProtectionHandler.DisplayProtected;
			bool modbusPwProtected = this.m_PasswordProtectionHandler.ModbusProtected;

			// The display line reads as success in both texts; only the Modbus line tells success
			// from failure.
			var success = new StringBuilder()
				.AppendLine(displayPwProtected
					? Resource.PasswordProtectionDisplaySuccessfullyActivated
					: Resource.PasswordProtectionDisplaySuccessfullyDeactivated)
				.AppendLine(modbusPwProtected
					? Resource.PasswordProtectionModbusSuccessfullyActivated
					: Resource.PasswordProtectionModbusSuccessfullyDeactivated);
			var failed = new StringBuilder()
				.AppendLine(displayPwProtected
					? Resource.PasswordProtectionDisplaySuccessfullyActivated
					: Resource.PasswordProtectionDisplaySuccessfullyDeactivated)
				.AppendLine(modbusPwProtected
					? Resource.PasswordProtectionModbusFailedActivated
					: Resource.PasswordProtectionModbusFailedDeactivated);

			DialogResult result = DialogResult.OK;
			this.DoInMainThread(() =>
			{
				// The dialog is handed CheckProtection and a deadline 15 minutes from now.
				WaitingDialog dialog = new WaitingDialog(TypeId.PAC2200, this.CheckProtection, DateTime.Now + new TimeSpan(0, 15, 0));
				dialog.Init(this.Text, Resource.PasswordProtectionDefaultMain_CAT_MESSAGE, success.ToString(), failed.ToString());
				result = dialog.ShowDialog();
			});
			return result;
		}

		private void ChangeProtection()
		{
			// Control word: 1 for display, 2 for Modbus protection, 3 for both. The same password
			// is sent as both old and new.
			ushort control = 0;
			if (this.m_PasswordProtectionHandler.DisplayProtected)
			{
				control += 1;
			}
			if (this.m_PasswordProtectionHandler.ModbusProtected)
			{
				control += 2;
			}
			ushort password = Convert.ToUInt16(this.Device.Password);

			ushort passwordAddress = 0xff0f;
			var payload = new ushort[] { 0, password, 0, password, 0, control };

			this.SendToDevice(new Address(passwordAddress), new ActionCommand(payload));
		}


		private bool CancelChangeProtection()
		{
			ushort passwordAddress;
			ushort[] payload;
			// Restores this action's flags: without Modbus protection the control word is 0 or 1,
			// depending on display protection; with it, 2 or 3.
			if (!this.ModbusProtected)
			{
				ushort password2 = Convert.ToUInt16(this.Device.Password);
				passwordAddress = 0xff0f;
				ushort control = (ushort)(this.DisplayProtected ? 1 : 0);
				payload = new ushort[] { 0, password2, 0, password2, 0, control };
			}
			else
			{
				ushort password2 = Convert.ToUInt16(this.Device.Password);
				passwordAddress = 0xff0f;
				ushort control = (ushort)(this.DisplayProtected ? 3 : 2);
				payload = new ushort[] { 0, password2, 0, password2, 0, control };
			}

			return this.SendToDevice(new Address(passwordAddress), new ActionCommand(payload));
		}

		/// <summary>
		/// Reads local status bit 7 first: a failed read gives Failed, and a set bit gives Running.
		/// Once the bit is clear, global status bit 7 must equal the requested Modbus flag to give
		/// Finished. For example, with Modbus protection requested, a global bit of 1 gives
		/// Finished and 0 gives Failed.
		/// </summary>
		private WaitingDialogResult CheckProtection()
		{
			ICompoundElement localDeviceStatusBit7 = Device.ParameterSetChannels.Get<ICompoundElement>(@"Local_Device_Status/LDS_Bit7_");
			ICompoundElement globalDeviceStatus7 = Device.ParameterSetChannels.Get<ICompoundElement>(@"Global_Device_Status/GDS_Bit7_");

			ushort[] transportValue;
			this.ReceiveFromDevice(localDeviceStatusBit7.Compound, out transportValue);
			if (this.Status.IsProblematic || transportValue == null)
			{
				return WaitingDialogResult.Failed;
			}
			var localDeviceStatus = TransportValueConverter.TransportValueToUInt32(transportValue);
			if (localDeviceStatusBit7.GetBitCrumbValue(localDeviceStatus) == 1)
			{
				return WaitingDialogResult.Running;
			}
			this.ReceiveFromDevice(globalDeviceStatus7.Compound, out transportValue);
			if (this.Status.IsProblematic || transportValue == null)
			{
				return WaitingDialogResult.Failed;
			}
			var globalDeviceStatus = TransportValueConverter.TransportValueToUInt32(transportValue);
			if ((globalDeviceStatus7.GetBitCrumbValue(globalDeviceStatus) == 1) != this.m_PasswordProtectionHandler.ModbusProtected)
			{
				return WaitingDialogResult.Failed;
			}
			return WaitingDialogResult.Finished;
		}
	}
}
