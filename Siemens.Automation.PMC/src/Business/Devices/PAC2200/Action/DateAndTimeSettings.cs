/*
 * Sets the device clock, optionally with the PC's time zone. DeviceValidation refuses TCP devices
 * whose SNTP mode check fails. Confirmation checks write protection and asks through a checkbox
 * whether to sync the time zone. Execute writes the offset if that was chosen, then the current
 * UTC time as seconds since 1970; in mass operations the sync choice comes from parameter 0
 * instead.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
	public class DateAndTimeSettings : PAC2200DeviceAction
	{
		private readonly BigEndianConverter m_Converter = new BigEndianConverter();
		private bool m_SyncTimezoneWithPc;

		public DateAndTimeSettings(Device device, string actionText)
			: base(device, actionText) { }

		[UsedImplicitly]
		public static Control CreateParameterControl(TypeId typeId)
		{
			// The typeId argument is ignored; the control is always built for PAC2200.
			return new DateAndTimeSettingsControl(TypeId.PAC2200);
		}

		public override bool DeviceValidation()
		{
			if (!base.DeviceValidation())
			{
				return false;
			}

			if (this.Device.Handle.Communication.IsTcp && !CheckSNTPMode())
			{
				FeedbackHandler.Show(Resource.ErrorMsgSetDateTimeNotValid, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
				this.Status.IsCancelled = true;
				return false;
			}

			return true;
		}

		protected override bool Confirmation()
		{
			if (!this.CheckWriteProtection())
			{
				return false;
			}

			DialogResult dlgResult = DialogResult.OK;
			// The dialog runs on the main thread and writes the checkbox state straight into the
			// field. Any non-OK result declines, but only Cancel marks the action cancelled.
			this.DoInMainThread(() => dlgResult = CheckboxDialog.Show(
				string.Format(Resource.ActSetDateTime_ConfirmationText_CAT_MESSAGE, this.Text),
				Resource.ActSetDateTime_CheckboxText,
				ref this.m_SyncTimezoneWithPc));
			if (dlgResult == DialogResult.Cancel)
			{
				this.Status.IsCancelled = true;
			}

			return dlgResult == DialogResult.OK;
		}

		public override void Execute()
		{
			if (this.MassOperationParameter != null)
			{
				this.m_SyncTimezoneWithPc = this.MassOperationParameter.GetBool(0);
			}

			this.ProgressBarDialog.PerformStep(50);

			if (this.m_SyncTimezoneWithPc)
			{
				// BaseUtcOffset leaves out daylight saving: for UTC+05:30 min is 330, and for
				// UTC-03:00 it is -180. The value is sent as two big-endian words.
				var min = (int) TimeZoneInfo.Local.BaseUtcOffset.TotalMinutes;
				var timeZone = (BigEndianUShortArray) this.m_Converter.ConvertTo(this.m_Converter.ConvertFrom(min), typeof (BigEndianUShortArray));
				// A failed offset write returns before the time is sent and before the TimeZone
				// property changes.
				if (!this.SendToDevice(new Address(0xc43c), new ActionCommand(new[] { timeZone[0], timeZone[1] })))
				{
					return;
				}

				this.Device.ParameterSetProperties.Get<IDeviceProperty>("TimeZone").SetValue(min);
				this.DoInMainThread(this.Device.TriggerParameterSetChanged);
			}

			//Time-Stamp
			var actualTime = DateTime.UtcNow - new DateTime(1970, 1, 1);
			var actualDeviceTime = (int) actualTime.TotalSeconds;
			var bigEndianDeviceTime = this.m_Converter.ConvertFrom(actualDeviceTime);
			var array = (BigEndianUShortArray) this.m_Converter.ConvertTo(bigEndianDeviceTime, typeof (BigEndianUShortArray));
			var value = new[] { array[0], array[1] };
			// Progress reaches 100 whatever this write returns.
			this.SendToDevice(new Address(0x320), new ActionCommand(value));
			this.ProgressBarDialog.PerformStep(100);
		}
	}
}
