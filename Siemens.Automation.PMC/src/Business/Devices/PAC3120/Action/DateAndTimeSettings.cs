namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
	using System;
	using System.Windows.Forms;
	using Annotations;
	using Controls;
	using Controls.MassOperations;
	using Devices;
	using Properties;
	using PMC.Properties;
	using Protocols;	
	using Utils.Converter;

	public class DateAndTimeSettings: PAC3120DeviceAction
	{
		private readonly BigEndianConverter m_Converter = new BigEndianConverter();
		private bool m_SyncTimezoneWithPc;

		public DateAndTimeSettings(Device device, string actionText)
			: base(device, actionText)
		{}

		[UsedImplicitly]
		public static Control CreateParameterControl(TypeId typeId)
		{
			return new DateAndTimeSettingsControl(TypeId.PAC3120);
		}

		protected override bool Confirmation()
		{
			// All the functionality is encapsulated in physical devices when returning active.
			// Some devices, such as PAC3120, override FirmwareWriteProtectionActivated, returning if
			// CheckWriteProtection has failed. FirmwareWriteProtection might be checked manually by calling
			// CheckWriteProtection(). We use this to check if firmware protection is active 
			// and write protection is enabled.

			if (!CheckWriteProtection())
			{
				return false;
			}

			var dlgResult = DialogResult.OK;
			// The dialog runs on the UI thread and may change m_SyncTimezoneWithPc through the ref
			// argument.
			DoInMainThread(() => dlgResult = CheckboxDialog.Show(
				string.Format(Resource.ActSetDateTime_ConfirmationText_CAT_MESSAGE, Text),
				Resource.ActSetDateTime_CheckboxText, ref m_SyncTimezoneWithPc));
			// Only Cancel marks the action cancelled; any other non-OK result just skips
			// execution.
			if (dlgResult == DialogResult.Cancel)
			{
				Status.IsCancelled = true;
			}
			return dlgResult == DialogResult.OK;
		}

		public override void Execute()
		{
			// In mass operations the shared parameter replaces the per-device checkbox choice.
			if (MassOperationParameter != null)
			{
				m_SyncTimezoneWithPc = MassOperationParameter.GetBool(0);
			}
			ProgressBarDialog.PerformStep(50);

			// All the functionality is encapsulated in physical devices when returning active.
			// Some devices, such as PAC3120, override FirmwareWriteProtectionActivated, returning if
			// CheckWriteProtection has failed. FirmwareWriteProtection might be checked manually by calling
			// CheckWriteProtection(WriteProtectionScopes.Scope). We use this to check if write access is granted.
			if (!CheckWriteProtection(WriteProtectionScopes.General) && 
				!CheckWriteProtection(WriteProtectionScopes.TimeSettings))
			{
				Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
				return;
			}

			if (m_SyncTimezoneWithPc)
			{
				// sync timezone with pc
				Int32 dtZone = (Int32)TimeZoneInfo.Local.BaseUtcOffset.TotalMinutes;

				// The 32-bit value is split big-endian into two registers, high word first.
				var converted0 = (BigEndianUShortArray) m_Converter.ConvertTo(m_Converter.ConvertFrom(dtZone), typeof (BigEndianUShortArray));
				if (!SendToDevice(new Address(50236), new ActionCommand(converted0[0], converted0[1])))
				{
					// If the time zone write fails, the date and time are not sent either.
					return;
				}
				Device.ParameterSetProperties.Get<IDeviceProperty>("TimeZone").SetValue(dtZone);
				DoInMainThread(() => Device.TriggerParameterSetChanged());
			}

			// current datetime
			TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 01, 1, 0, 0, 0, 0, DateTimeKind.Utc);
			var dt = (int)ts.TotalSeconds;
			var converted = m_Converter.ConvertFrom(dt);
			var temp = (BigEndianUShortArray)m_Converter.ConvertTo(converted, typeof(BigEndianUShortArray));
			var values = new ushort[2];
			values[0] = temp[0];
			values[1] = temp[1];
			SendToDevice(new Address(800), new ActionCommand(values));
			ProgressBarDialog.PerformStep(100);
		}
	}
}
