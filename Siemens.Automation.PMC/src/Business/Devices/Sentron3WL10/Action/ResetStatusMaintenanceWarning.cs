/*
 * After the standard confirmation, sends the reset-maintenance-warning command built by
 * DeviceCommandFactory for this device, advancing the progress bar before and after the send.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Action
{
    public class ResetStatusMaintenanceWarning : Sentron3WL10DeviceAction
    {
        public ResetStatusMaintenanceWarning(Device device, string actionText) : base(device, actionText)
        {
            WriteAction = true;
        }

        protected override bool Confirmation() => StandardConfirmation();

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(50);
            // The factory returns a pair whose first item is the send target and whose second is
            // the command to send.
            var command = DeviceCommandFactory.CreateResetstatusMaintenanceWarning(Device);
            SendToDevice(command.Item1, command.Item2);
            ProgressBarDialog.PerformStep(100);
        }
    }
}
