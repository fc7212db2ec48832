/*
 * Writes zero, waits half a second, then writes 0x8000 to the same address that
 * DisableParameterSetOnUserInput uses, reporting progress between the writes. A write-protection
 * check must pass before the standard confirmation.
 */
using System.Threading;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    class EnableParameterSetonUserInput : Sentron3WLDeviceAction
    {
        public EnableParameterSetonUserInput(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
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
            // The pause separates the zero write from the 0x8000 write. Only this second value
            // differs from DisableParameterSetOnUserInput, which writes 0x4000.
            Thread.Sleep(500);
            value = 0x8000;
            SendToDevice(new Address(hwId, slot, channel), new ActionCommand(new ushort[] { value }));
            ProgressBarDialog.PerformStep(50);
        }


    }
}
