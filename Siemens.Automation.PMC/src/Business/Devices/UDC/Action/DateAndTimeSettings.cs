/*
 * Sets a device's clock to the PC's current UTC time and, if the user chooses, also sends the PC's
 * time zone. Confirmation runs first and asks the user on the main thread; the checkbox answer is
 * stored in a field that Execute later reads. In a mass operation, Execute takes that choice from
 * the first boolean parameter instead. Execute builds the payloads, posts them as one command,
 * waits for the result, and reports failures through a feedback box or the action's error status.
 */
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.UdcClient.Commands;
using Siemens.Automation.PMC.Utils.Converter;
using System;
using System.Windows.Forms;
using NodaTime;
using System.Globalization;


namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    public class DateAndTimeSettings : UDCDeviceAction
    {
        /// <summary>
        /// Set by Confirmation through the checkbox dialog's ref argument, or by Execute from the
        /// mass-operation parameter.
        /// </summary>
        private bool m_SyncTimezoneWithPc;
        private readonly BigEndianConverter m_Converter = new BigEndianConverter();

        public DateAndTimeSettings(Device device, string actionText) : base(device, actionText)
        {
        }

        /// <summary>
        /// The typeId argument is ignored, so the control is always built for UDC.
        /// </summary>
        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return new DateAndTimeSettingsControl(TypeId.UDC);
        }

        protected override bool Confirmation()
        {
            // Starts as OK, and the dialog result assigned inside the lambda replaces it.
            DialogResult dlgResult = DialogResult.OK;

            DoInMainThread(() =>
            {
                dlgResult = CheckboxDialog.Show(string.Format(Resource.ActSetDateTime_ConfirmationText_CAT_MESSAGE, Text),
                        Resource.ActSetDateTime_CheckboxText, ref m_SyncTimezoneWithPc);
            });


            // Only Cancel marks the action as cancelled. Any other result that is not OK still
            // returns false, but the cancelled flag stays unset.
            if (dlgResult == DialogResult.Cancel)
            {
                Status.IsCancelled = true;
            }

            return dlgResult == DialogResult.OK;
        }


        public override void Execute()
        {
            string currentTime = string.Empty;
            // Stays empty unless the time zone is synced, so the payloads then carry an empty
            // zone.
            string timeZone = string.Empty;

            // This replaces whatever the confirmation dialog set.
            if (MassOperationParameter != null)
            {
                m_SyncTimezoneWithPc = MassOperationParameter.GetBool(0);
            }

            ProgressBarDialog.PerformStep(50);

            logger.Debug(DateTime.UtcNow.ToString("yyyy - MM - ddTHH\\:mm\\:ssK"));
            // Invariant culture keeps the digits and separators fixed whatever the PC's locale. K
            // on a UTC DateTime appends "Z".
            currentTime = DateTime.UtcNow.ToString("yyyy-MM-ddTHH\\:mm\\:ssK", CultureInfo.InvariantCulture); 

            if (m_SyncTimezoneWithPc)
            {
                // Drops cached time-zone data so the system default read next reflects the PC's
                // current zone.
                TimeZoneInfo.ClearCachedData();
                // ToString on a NodaTime DateTimeZone yields its zone ID.
                timeZone = DateTimeZoneProviders.Tzdb.GetSystemDefault().ToString();
                DoInMainThread(() =>
                {
                    Device.TriggerParameterSetChanged();
                });
            }

            var payloadConverter = new UdcDateTimePropertiesToPayloads();
            var payLoad = payloadConverter.GetPayloads(currentTime, timeZone);
                        
            try
            {
                var command = new PostActionCommand<global::Siemens.Automation.PMC.UdcClient.Models.Payloads.DateTimePayLoad>(HttpCommunicationContext, payLoad, HttpCommunicationContext.UriProvider.GetCommandsUri(HttpCommunicationContext.UdcId, "2002"));
                // Blocks until the HTTP command ends; faults from the task are thrown here and
                // handled by the catch below.
                command.ExecuteAsync().Wait();

                // A failed state with no Problem attached shows nothing to the user.
                if ((command.Status.State != UdcClient.Status.State.FinishedSuccessfully) && (command.Status.Problem != null))
                {
                    string errorMessage = string.Format(Resource.DateTimeSettingsUDC_ErrorMessage, command.Status.Problem.Title, command.Status.Problem.Detail.ToString());
                    FeedbackComposer.ShowCommunicationError(errorMessage, "", PmcFeedbackBoxButton.OK);
                }
            }
            catch (Exception)
            {
                // Any exception, including one thrown by Wait, becomes a CommandFailedError; the
                // progress bar still reaches 100 afterwards.
                Status.SetError<CommandFailedError>();
            }

            ProgressBarDialog.PerformStep(100);
        }
    }
}
