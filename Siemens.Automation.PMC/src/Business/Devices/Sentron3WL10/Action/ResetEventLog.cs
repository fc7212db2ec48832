/*
 * Sends the command from DeviceCommandFactory.CreateResetEventLog3WL10 once the standard
 * confirmation passes, moving the progress bar to 50 before the send and to 100 after it.
 */
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Action
{
    public class ResetEventLog : Sentron3WL10DeviceAction
    {
        public ResetEventLog(Device device, string actionText)
            : base(device, actionText)
        {
            WriteAction = true;
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(50);
            // The factory tuple carries the send target in Item1 and the command in Item2.
            var command = DeviceCommandFactory.CreateResetEventLog3WL10(Device);
            SendToDevice(command.Item1, command.Item2);
            ProgressBarDialog.PerformStep(100);
        }
    }
}
