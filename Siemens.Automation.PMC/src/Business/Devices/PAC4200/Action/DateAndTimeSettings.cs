/*
 * Sets a PAC4200 device's clock from the PC, and can also set its time zone. DeviceValidation
 * refuses the action when the SNTP check fails. Confirmation asks the user through a checkbox that
 * writes straight into m_SyncTimezoneWithPc. Execute reads that flag, or the first mass-operation
 * parameter when one is given, and may first write the PC's offset in minutes and copy it into the
 * TimeZone property. It then writes the current UTC time as seconds since 1970, and a failed
 * time-zone write ends Execute before that time is sent.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    using System;
    using NodaTime;
    using Siemens.Automation.PMC.Annotations;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Controls;
    using Siemens.Automation.PMC.Controls.MassOperations;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Utils;
    using Siemens.Automation.PMC.Utils.Converter;
    using System.Windows.Forms;

    public class DateAndTimeSettings : PAC4200DeviceAction
    {
        #region Fields

        private readonly BigEndianConverter m_Converter = new BigEndianConverter();
        /// <summary>
        /// Whether Execute also writes the PC's time zone; set by the Confirmation checkbox or by
        /// the mass-operation parameter.
        /// </summary>
        private bool m_SyncTimezoneWithPc;
        #endregion Fields

        #region Constructors

        public DateAndTimeSettings(Device device, string actionText)
            : base(device, actionText)
        {
        }

        #endregion Constructors

        #region Methods

        public override void Execute()
        {
            if (MassOperationParameter != null)
            {
                // In a mass operation the parameter replaces whatever the checkbox left in the
                // flag.
                m_SyncTimezoneWithPc = MassOperationParameter.GetBool(0);
            }
            ProgressBarDialog.PerformStep(50);
            if (m_SyncTimezoneWithPc)
            {
                // BaseUtcOffset is the zone's standard offset without daylight saving: UTC+01:00
                // gives 60 and UTC-05:00 gives -300.
                int myTimeZone = (int)TimeZoneInfo.Local.BaseUtcOffset.TotalMinutes;
                // Splits the 32-bit minute count into two 16-bit words for the write.
                var data = (BigEndianUShortArray) m_Converter.ConvertTo(m_Converter.ConvertFrom(myTimeZone), typeof (BigEndianUShortArray));
                if (SendToDevice(new Address(50236), new ActionCommand(new[] {data[0], data[1]})))
                {
                    // The TimeZone property is updated only after the device accepted the value,
                    // and the change event is raised on the main thread.
                    this.Device.ParameterSetProperties.Get<IDeviceProperty>("TimeZone").SetValue(myTimeZone);
                    DoInMainThread(() => Device.TriggerParameterSetChanged());
                }
                else
                {
                    // A failed time-zone write skips both the clock write and the second progress
                    // step.
                    return;
                }
            }
            var dateTimeUnixEpoch = DateTime.UtcNow - new DateTime(1970, 1, 1);
            // Whole seconds since 1970 in UTC, with the fraction cut off by the int cast.
            var dateTimeUnixEpochSeconds = (int)dateTimeUnixEpoch.TotalSeconds;
            var dateTimeUnixEpochSecondsBigEndian = m_Converter.ConvertFrom(dateTimeUnixEpochSeconds);
            var dateTimeUnixEpochSecondsBigEndianByteArray = (BigEndianUShortArray)m_Converter.ConvertTo(dateTimeUnixEpochSecondsBigEndian, typeof(BigEndianUShortArray));
            // The first two words carry the seconds and the last two are sent as zero.
            SendToDevice(new Address(798),
                         new ActionCommand(new ushort[]
                                               {
                                                   dateTimeUnixEpochSecondsBigEndianByteArray[0], //High
                                                   dateTimeUnixEpochSecondsBigEndianByteArray[1], //Low
                                                   0,
                                                   0
                                               }));
            ProgressBarDialog.PerformStep(50);
        }

        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return new DateAndTimeSettingsControl(TypeId.PAC4200);
        }

        public override bool DeviceValidation()
        {
            // The base validation must pass before the SNTP check is made.
            if (!base.DeviceValidation())
            {
                return false;
            }

            //Check whether SNTP is turned on.
            if (false == CheckSNTPMode())
            {
                FeedbackHandler.Show(
                    Resource.ErrorMsgSetDateTimeNotValid,
                    "",
                    PmcFeedbackBoxButton.OK,
                    PmcFeedbackBoxIcon.Warning,
                    PmcFeedbackBoxAcceptButton.OK,
                    default(DialogId),
                    null);
                // Marks the action cancelled as well as returning false.
                Status.IsCancelled = true;
                return false;
            }

            return true;
        }

        protected override bool Confirmation()
        {
            //Check whether device is in any of write protection modes such as Password or Digital Input Control
            if (!CheckWriteProtection())
            {
                return false;
            }

            var dlgResult = DialogResult.OK;
            // Runs on the main thread because it shows a dialog; the ref argument lets the
            // checkbox update m_SyncTimezoneWithPc.
            DoInMainThread( () => dlgResult = CheckboxDialog.Show(
                string.Format(Resource.ActSetDateTime_ConfirmationText_CAT_MESSAGE, Text),
                Resource.ActSetDateTime_CheckboxText, 
                ref m_SyncTimezoneWithPc,
                "",
                false,
                true));
 
            // Only Cancel marks the action cancelled, but any result other than OK still returns
            // false.
            if(dlgResult == DialogResult.Cancel)
            {
                Status.IsCancelled = true;
            }

            return dlgResult == DialogResult.OK;
        }

        #endregion Methods
    }
}
