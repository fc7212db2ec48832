/*
 * Sets a PAC3200T's clock from the PC and can also write the PC's time-zone offset. Validation
 * rejects the device when the SNTP mode check fails. Confirmation asks on the main thread whether
 * to sync the time zone; in a mass operation the first parameter supplies that choice instead.
 * Execute writes the offset when requested, then writes the current UTC time as seconds since
 * 1970, each value split into two big-endian registers.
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

namespace Siemens.Automation.PMC.Business.Devices.PAC3200T.Action
{
	public class DateAndTimeSettings : PAC3200TDeviceAction
	{
		private bool m_SyncTimezoneWithPc;
		private readonly BigEndianConverter m_Converter = new BigEndianConverter();

		public DateAndTimeSettings(Device device, string actionText)
			: base(device, actionText)
		{
		}


		[UsedImplicitly]
		public static Control CreateParameterControl(TypeId typeId)
		{
			// The typeId argument is ignored; the control is always built for PAC3200T.
			return new DateAndTimeSettingsControl(TypeId.PAC3200T);
		}

		public override bool DeviceValidation()
		{
			if (!base.DeviceValidation())
			{
				return false;
			}

			if (!CheckSNTPMode())
			{
				FeedbackHandler.Show(Resource.ErrorMsgSetDateTimeNotValid, "");
				Status.IsCancelled = true;
				return false;
			}

			return true;
		}

		protected override bool Confirmation()
		{
			if (!CheckWriteProtection())
				return false;

			DialogResult dlgResult = DialogResult.OK;

			DoInMainThread(() =>
			{
				dlgResult = CheckboxDialog.Show(String.Format(Resource.ActSetDateTime_ConfirmationText_CAT_MESSAGE, Text),
				Resource.ActSetDateTime_CheckboxText,
				ref m_SyncTimezoneWithPc);

			});

			// Any result other than OK or Cancel returns false without marking the action
			// cancelled.
			if (dlgResult == DialogResult.Cancel)
				Status.IsCancelled = true;
			return dlgResult == System.Windows.Forms.DialogResult.OK;
		}


		public override void Execute()
		{
			if (MassOperationParameter != null)
				m_SyncTimezoneWithPc = MassOperationParameter.GetBool(0);

			ProgressBarDialog.PerformStep(50);

			if (m_SyncTimezoneWithPc)
			{
				// This is the base UTC offset in minutes, so daylight saving is not included. For
				// example, UTC+01:00 gives 60, which the big-endian conversion splits into the
				// words 0 and 60.
				var offsetFrom1970 = (int)TimeZoneInfo.Local.BaseUtcOffset.TotalMinutes;
				BigEndianUShortArray offsetFrom1970ByDevice = (BigEndianUShortArray)m_Converter.ConvertTo(m_Converter.ConvertFrom(offsetFrom1970), typeof(BigEndianUShortArray));
				// If the offset write fails, Execute returns before the clock is set and before
				// the TimeZone property is updated.
				if (!SendToDevice(new Address(0xc43c), new ActionCommand(new []{offsetFrom1970ByDevice[0], offsetFrom1970ByDevice[1]})))
					return;

				// The local TimeZone property is updated only after the device accepts the offset,
				// and the change is signalled on the main thread.
				Device.ParameterSetProperties.Get<IDeviceProperty>("TimeZone").SetValue(offsetFrom1970);
				DoInMainThread(() =>
				{
					Device.TriggerParameterSetChanged();
				});
			}

			// now set device utc
			TimeSpan secondsFrom1970 = DateTime.UtcNow - new DateTime(1970, 1, 1);
			// Fractions of a second are dropped by the int cast.
			var nUtcSeconds = (int)secondsFrom1970.TotalSeconds;
			var o = m_Converter.ConvertFrom(nUtcSeconds);
			var bes = (BigEndianUShortArray) m_Converter.ConvertTo(o, typeof(BigEndianUShortArray));
			var data = new ushort[2];
			data[0] = bes[0];
			data[1] = bes[1];
			SendToDevice(new Address(0x320), new ActionCommand(data));
			ProgressBarDialog.PerformStep(100);
		}
	}
}
