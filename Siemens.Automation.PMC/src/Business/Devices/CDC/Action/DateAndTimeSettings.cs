using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;
using Siemens.Automation.PMC.Properties;
using Resources = Siemens.Automation.PMC.Properties.Resource;

namespace Siemens.Automation.PMC.Business.Devices.CDC.Action
{
     /// <summary>
     /// Writes the PC's UTC offset, when chosen, and then the current UTC time as Unix seconds.
     /// </summary>
     public class DateAndTimeSettings : CDCDeviceAction
     {
        private bool m_SyncTimezoneWithPc;
        private readonly Utils.Converter.BigEndianConverter m_Converter = new Utils.Converter.BigEndianConverter();

        #region Public interface

        public DateAndTimeSettings(Device device, string actionText)
            : base(device, actionText)
        {
        }

        #region MultiSelect Masseoperation GUI

        /// <summary>
        /// This method is called via reflection to build the GUI for MassOperation multi select features
        /// </summary>
        /// <param name="typeId">the kind of device; the GUI is always built for CDC devices</param>
        /// <returns>the Control to build up the GUI for CDC devices</returns>
        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return new DateAndTimeSettingsControl(TypeId.CDC);
        }

        #endregion

        public override bool DeviceValidation()
        {
            if (!base.DeviceValidation())
            {
                return false;
            }

            // Setting the time is refused, and the action cancelled, when the SNTP mode check
            // fails.
            if (!CheckSNTPMode())
            {
                FeedbackHandler.Show(Resources.ErrorMsgSetDateTimeNotValid, "",
                    PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);

                Status.IsCancelled = true;
                
                return false;
            }

            return true;
        }

        protected override bool Confirmation()
        {
            if (!CheckWriteProtection())
            {
                return false;
            }

            // This dialog-showing job must be delegated to the main thread...
            var dlgResult = DialogResult.OK;
            DoInMainThread(() =>
            {
                // The checkbox result is written into m_SyncTimezoneWithPc through ref, so it must
                // run before Execute reads that flag.
                dlgResult = CheckboxDialog.Show(string.Format(Resources.ActSetDateTime_ConfirmationText_CAT_MESSAGE, Text), "", ref m_SyncTimezoneWithPc);
            });

            if (dlgResult == DialogResult.Cancel)
            {
                Status.IsCancelled = true;
            }

            return dlgResult == DialogResult.OK;
        }

        public override void Execute()
        {
            // In a mass operation, the first stored parameter replaces the dialog's checkbox
            // value.
            if (MassOperationParameter != null)
            {
                m_SyncTimezoneWithPc = MassOperationParameter.GetBool(0);
            }

            ProgressBarDialog.PerformStep(50);

            //-- Writing TimeZone parameter
            if (m_SyncTimezoneWithPc)
            {
                // BaseUtcOffset leaves out daylight saving. UTC+1 gives 60 whatever the season.
                var offsetFromUtcInMinutes = (int)TimeZoneInfo.Local.BaseUtcOffset.TotalMinutes;
                var offsetFromUtcCalculatedToDeviceValue = (BigEndianUShortArray)m_Converter.ConvertTo(m_Converter.ConvertFrom(offsetFromUtcInMinutes), typeof(BigEndianUShortArray));
                // The offset is sent as two big-endian 16-bit words, e.g. 60 becomes { 0x0000,
                // 0x003C }.
                var deviceValueArray = new [] { offsetFromUtcCalculatedToDeviceValue[0], offsetFromUtcCalculatedToDeviceValue[1] };

                // If writing the time zone fails, the time is not written either.
                if (!SendToDevice(new Address(0xC43C), new ActionCommand(deviceValueArray)))
                {
                    return;
                }

                Device.ParameterSetProperties.Get<IDeviceProperty>("TimeZone");
                    // fetching ParameterSetProperty -- > to crash early if something's wrong...
                DoInMainThread(() =>
                {
                    Device.TriggerParameterSetChanged(); // so that other GUI elements are refreshed (local time)
                });
            }

            ProgressBarDialog.PerformStep(50);

            //-- Writing CurrentTime parameter
            //-- Time zone must be written prior to date and time parameter.
            var timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1);
            // Seconds since 1970-01-01 UTC, held in a signed 32-bit int and sent as two big-endian
            // words, high word first.
            var deviceTime = (int)timeSpan.TotalSeconds;
            var deviceTimeObj = m_Converter.ConvertFrom(deviceTime);
            var deviceTimeArr = (BigEndianUShortArray)m_Converter.ConvertTo(deviceTimeObj, typeof(BigEndianUShortArray));
            var deviceTimeArrWords = new ushort[2] { deviceTimeArr[0], deviceTimeArr[1] };

            // The result of this write is ignored. Progress reaches 100 whether or not it
            // succeeds.
            SendToDevice(new Address(0x0400), new ActionCommand(deviceTimeArrWords));

            ProgressBarDialog.PerformStep(100);

            // End of action.            
        }
        #endregion

     }
}
