/*
 * Sets the device's system clock from the PC's local time. Validation runs the base checks, then
 * stops with a warning and marks the action cancelled if the SNTP mode check fails, and finally
 * requires device programming to be enabled. Execution logs in, writes the time as seconds since 1
 * January 2000 to the "SystemTime" channel, then logs out.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Action
{
    using Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Protocols;
    using Siemens.Automation.PMC.Controls;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Utils;
    using System;

    public class DateAndTimeSettings : Sentron3WL10DeviceAction
    {
        #region Constructors

        public DateAndTimeSettings(Device device, string actionText)
            : base(device, actionText)
        {
        }

        #endregion Constructors

        #region Methods

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override bool DeviceValidation()
        {
            if (!base.DeviceValidation())
            {
                return false;
            }
            if (!CheckSNTPMode())
            {
                FeedbackHandler.Show(Resource.ErrorMsgSetDateTimeNotValid, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                Status.IsCancelled = true;
                return false;
            }

            return IsDeviceProgrammingEnabled();
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(50);

            ISentron3WL10CommunicationMaster m = (ISentron3WL10CommunicationMaster) Master;

            if (!Login())
            {
                return;
            }
            // Get the local time as the new device system time
            TimeSpan elapsed = DateTime.Now - new DateTime(2000, 1, 1);
            // The cast drops fractional seconds before one day (86400 s) is added, so an elapsed
            // 1000.7 s becomes 87400.
            ulong newTime = (ulong) (elapsed.TotalSeconds) + (ulong) (new TimeSpan(1, 0, 0, 0).TotalSeconds); // New offset = difference in seconds + one day in seconds
            // Only the lower 32 bits are sent, low word first, with a zero third word; 87400
            // (0x15568) becomes 0x5568 then 0x0001.
            ushort[] commandParameters = {
                    (ushort) (newTime & 0xFFFF),   /* Write Low Word*/
                    (ushort) (newTime >> 16),      /* Write High Word */
                    0,
                };
            // write the command
            if (!SendToDevice(
                Device.ParameterSetChannels.Get<IAddress>("SystemTime"),
                    new ActionCommand(commandParameters)))
            {
                // A failed write resumes communication before aborting, and the early return skips
                // logout and the final progress step.
                m.ResumeCommunication();
                m.Abort(COMMAND);
                return;
            }

            if (!Logout())
            {
                return;
            }
            ProgressBarDialog.PerformStep(100);
        }

        #endregion Methods
    }
}
