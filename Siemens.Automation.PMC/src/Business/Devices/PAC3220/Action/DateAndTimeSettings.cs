/*
 * Sets the device clock from the PC. Validation rejects the action when CheckSNTPMode fails.
 * Confirmation asks, on the main thread, whether to also copy the PC time zone. In a mass
 * operation, that choice instead comes from the operation's first boolean parameter. Execute
 * optionally writes the time zone offset and updates the TimeZone property, then writes the
 * current UTC time as Unix seconds. Both values are sent as two 16-bit words from the big-endian
 * converter.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class DateAndTimeSettings : PAC3220DeviceAction
    {
        private bool m_SyncTimezoneWithPc;
        private readonly BigEndianConverter m_Converter = new BigEndianConverter();

        public DateAndTimeSettings(Device device, String actionText)
            : base(device, actionText)
        {
        }

        /// <summary>
        /// Returns the settings control for the fixed TypeId shown, whatever typeId is passed.
        /// </summary>
        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return new DateAndTimeSettingsControl(TypeId.PAC3220);
        }

        public override bool DeviceValidation()
        {
            if (!base.DeviceValidation())
            {
                return false;
            }
            // When CheckSNTPMode fails, the user is warned and the action is cancelled before
            // Confirmation runs.
            if (!CheckSNTPMode())
            {
                FeedbackHandler.Show(Resource.ErrorMsgSetDateTimeNotValid, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                this.Status.IsCancelled = true;
                return false; 
            }
            return true;
        }

        protected override bool Confirmation()
        {
            DialogResult dlgResult = DialogResult.OK;
            // The checkbox writes its state straight into m_SyncTimezoneWithPc by reference.
            DoInMainThread(() => dlgResult = CheckboxDialog.Show(
                String.Format(Resource.ActSetDateTime_ConfirmationText_CAT_MESSAGE, Text),
                Resource.ActSetDateTime_CheckboxText,
                ref m_SyncTimezoneWithPc, "", false, true));

            // Only Cancel marks the action as cancelled; any result other than OK still returns
            // false.
            if (dlgResult == DialogResult.Cancel)
            {
                Status.IsCancelled = true;
            }
            return dlgResult == DialogResult.OK;
        }

        public override void Execute()
        {
            // The mass-operation parameter overrides whatever the checkbox dialog set.
            if (MassOperationParameter != null)
            {
                m_SyncTimezoneWithPc = MassOperationParameter.GetBool(0);
            }
            ProgressBarDialog.PerformStep(50);
            if (!CheckWriteProtection(WriteProtectionScopes.General) &&
                !CheckWriteProtection(WriteProtectionScopes.TimeSettings))
            {
                this.Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
                return;
            }

            if (m_SyncTimezoneWithPc)
            {
                // BaseUtcOffset is the zone's standard offset without daylight saving. Example: a
                // UTC+01:00 zone gives 60 minutes.
                int minutesUtcOffsetToLocal = (int)TimeZoneInfo.Local.BaseUtcOffset.TotalMinutes;

                var littleEndianuShortArray = (BigEndianUShortArray)m_Converter.ConvertTo(
                    m_Converter.ConvertFrom(minutesUtcOffsetToLocal), typeof(BigEndianUShortArray));
                // If the offset write fails, Execute stops, and neither the TimeZone property nor
                // the clock is updated.
                if (!SendToDevice(new Address(50236), new ActionCommand(new []{littleEndianuShortArray[0], littleEndianuShortArray[1]})))
                {
                    return;
                }

                // Mirrors the written offset in the TimeZone property and raises the change
                // notification on the main thread.
                this.Device.ParameterSetProperties.Get<IDeviceProperty>("TimeZone").SetValue(minutesUtcOffsetToLocal);
                DoInMainThread(()=>this.Device.TriggerParameterSetChanged());
            }

            // Seconds since the Unix epoch in UTC, truncated to an int.
            TimeSpan span = DateTime.UtcNow - new DateTime(1970, 1, 1);
            int unixTime = (int)span.TotalSeconds;

            var bigEndianLong = m_Converter.ConvertFrom(unixTime);
            var littleEndianuShortArray2 = (BigEndianUShortArray)m_Converter.ConvertTo(bigEndianLong, typeof(BigEndianUShortArray));

            UInt16[] content = new UInt16[2];
            content[0] = littleEndianuShortArray2[0];
            content[1] = littleEndianuShortArray2[1];

            // The clock write's result is not checked; progress is completed either way.
            SendToDevice(new Address(800), new ActionCommand(content));
            ProgressBarDialog.PerformStep(100);
        }
    }
}
