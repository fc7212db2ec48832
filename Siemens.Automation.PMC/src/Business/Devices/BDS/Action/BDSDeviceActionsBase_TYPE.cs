using System;
using System.Linq;
using static Siemens.Automation.PMC.Business.Devices.BDS.BDSDeviceAction;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    /// <summary>
    /// Device action class to set factory config
    /// </summary>
    class ResetToFactoryDefaults : BDSDeviceAction
    {
        /// <summary>
        /// Action for the BDS device - to set factory reset config 
        /// </summary>
        /// <param name="device"></param>
        /// <param name="actionText"></param>
        public ResetToFactoryDefaults(Device device, string actionText) : base(device, actionText) { }

        /// <summary>
        /// Method to ovveride the vvalidation for factory reset action
        /// </summary>
        /// <returns></returns>
        public override bool DeviceValidation()
        {
            bool validation = base.DeviceValidation();
            // The progress bar is turned off whatever the base validation returns.
            DisableProgressBar = true;
            return validation;
        }

        /// <summary>
        /// Method to ovveride the confirmation and initial checks for factory reset action
        /// </summary>
        /// <returns></returns>
        protected override bool Confirmation()
        {
            // Write protection is checked before the user is asked; if it fails, no confirmation
            // is shown and the action does not go on.
            return CheckWriteProtection() ? StandardConfirmation() : false;
        }

        /// <summary>
        /// Action execution method to reset factory config to bds device
        /// </summary>
        public override void Execute()
        {
            var command = DeviceCommandFactory.CreateResetFactoryDefault(this.Device as BDSDevice);
            SendToDevice(command.Item1, command.Item2);
            
            // A broken connection after the reset command is reported to the user as a successful
            // factory reset, and the status is cleared so the action does not end as failed.
            if (Status.Error.Is<NetworkBrokenError>())
            {
                FeedbackHandler.Show(PMC.Properties.Resource.ActFactoryResetSuccessful_CAT_MESSAGE);
                Status.Reset();
            }
        }
    }

    /// <summary>
    /// Device action class to set date and time
    /// </summary>
    public class DateAndTimeSettings : BDSDeviceAction
    {
        /// <summary>
        /// Action for the BDS device - to set date and time config 
        /// </summary>
        /// <param name="device"></param>
        /// <param name="actionText"></param>
        public DateAndTimeSettings(Device device, string actionText) : base(device, actionText) { }

        /// <summary>
        /// Method to ovveride the vvalidation for date and time action
        /// </summary>
        /// <returns></returns>
        public override bool DeviceValidation()
        {
            // The base result is ignored here; only the SNTP mode check decides whether the action
            // may go on.
            base.DeviceValidation();

            if (!CheckSNTPMode())
            {
                FeedbackHandler.Show(PMC.Properties.Resource.ErrorMsgSetDateTimeNotValid);

                // Mark the action as cancelled rather than failed, so that an invalid time-sync
                // mode stops the action before confirmation.
                Status.IsCancelled = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Method to ovveride the confirmation and initial checks for date and time action
        /// </summary>
        /// <returns></returns>
        protected override bool Confirmation()
        {
            return CheckWriteProtection() ? StandardConfirmation() : false;
        }

        /// <summary>
        /// Action execution method to set date and time config to bds device
        /// </summary>
        public override void Execute()
        {
            // The two steps of 50 bracket the send so the bar is half full while the timestamp is
            // written.
            ProgressBarDialog.PerformStep(50);

            Utils.Converter.BigEndianConverter converter = new Utils.Converter.BigEndianConverter();

            // Seconds since 1970-01-01, truncated to whole seconds and cast to uint. For example,
            // 2.5 seconds after the epoch gives 2.
            uint epoch = (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;

            var byteArray = converter.ConvertFrom(epoch);

            Utils.Converter.BigEndianUShortArray values = (Utils.Converter.BigEndianUShortArray)converter.ConvertTo(byteArray, typeof(Utils.Converter.BigEndianUShortArray));

            // The first two words come from the big-endian conversion of the epoch and the last
            // two are sent as zero.
            SendToDevice(this.Device.ParameterSetChannels.Get<Protocols.IAddress>("BDS_TIMESTAMP"), new Protocols.ActionCommand(new ushort[] { values[0], values[1], 0, 0 }));

            ProgressBarDialog.PerformStep(50);
        }
    }

    /// <summary>
    /// Device action class to reset device
    /// </summary>
    public class ResetDevice : BDSDeviceAction
    {
        /// <summary>
        /// Action for the BDS device - to reset device 
        /// </summary>
        /// <param name="device"></param>
        /// <param name="actionText"></param>
        public ResetDevice(Device device, string actionText) : base(device, actionText) { }

        /// <summary>
        /// Action flag check for reset device
        /// </summary>
        public override bool IsStoppable => false;

        /// <summary>
        /// Method to ovveride the confirmation and initial checks for reset device action
        /// </summary>
        /// <returns></returns>
        protected override bool Confirmation()
        {
            return CheckWriteProtection() ? StandardConfirmation() : false;
        }

        /// <summary>
        /// Action execution method to reset the bds action
        /// </summary>
        public override void Execute()
        {
            var resetCommand = DeviceCommandFactory.CreateResetDevice(Device);
            // No response is awaited because the device restarts on this command.
            SendToDeviceNoResponse(resetCommand.Item1, resetCommand.Item2);

            // Return without waiting for a reboot when the send went wrong for any reason other
            // than a timeout or a broken connection. Also return on a broken connection (with no
            // timeout) unless the device is tagged "Step7" or "CommunicationThroughProfibus".
            // Every other outcome, including a clean send, falls through to the wait.
            if (Status.IsProblematic && ((!Status.Error.Is<TimeoutError>() && !Status.Error.Is<NetworkBrokenError>()) || (!Status.Error.Is<TimeoutError>() && Status.Error.Is<NetworkBrokenError>() && (!Device.Tags.Contains("Step7") && !Device.Tags.Contains("CommunicationThroughProfibus"))))) return;

            //90s sleep before polling
            WaitForDeviceToReboot(90000);

        }
    }
}
