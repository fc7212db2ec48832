/*
 * Writes zero, waits half a second, then writes 0x4000 to one device address, reporting progress
 * between the writes. Running it first requires the write-protection check to pass before the
 * standard confirmation.
 */
using System.Threading;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    class DisableParameterSetOnUserInput : Sentron3WLDeviceAction
    {
        public DisableParameterSetOnUserInput(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            // Because && short-circuits, the standard confirmation is shown only after the
            // write-protection check returns true.
            return CheckWriteProtection() && StandardConfirmation();
        }

        public override void Execute()
        {
            ushort hwId = 0xA11A;
            ushort value = 0;
            ushort slot = 0xa1;
            ushort channel = 0x19;
            ProgressBarDialog.PerformStep(25);
            SendToDevice(new Address(hwId, slot, channel), new ActionCommand(new ushort[] { value }));
            ProgressBarDialog.PerformStep(25);
            Thread.Sleep(500);
            value = 0x4000;
            SendToDevice(new Address(hwId, slot, channel), new ActionCommand(new ushort[] { value }));
            // The progress steps add up to 25 + 25 + 50 = 100.
            ProgressBarDialog.PerformStep(50);
        }


    }
}
