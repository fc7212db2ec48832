/*
 * Sends the two commands from DeviceCommandFactory.CreateResetMinMax3WL10 one after the other to
 * the same target after the standard confirmation. The progress bar moves to 33, 66 and 100 around
 * the sends.
 */
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Action
{
    public class ResetExtrema : Sentron3WL10DeviceAction
    {
        public ResetExtrema(Device device, string actionText)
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
            var command = DeviceCommandFactory.CreateResetMinMax3WL10(Device);
            ProgressBarDialog.PerformStep(33);
            SendToDevice(command.Item1, command.Item2);
            ProgressBarDialog.PerformStep(66);
            // Item3 is sent to the same target as Item2; this send runs whatever the first send
            // returned.
            SendToDevice(command.Item1, command.Item3);
            ProgressBarDialog.PerformStep(100);
        }
    }
}
