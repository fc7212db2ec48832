/*
 * Resets the device's energy counters by sending one action command to a fixed address, after the
 * standard confirmation, while moving the progress dialog to 50 before the send and to 100 after
 * it.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using System;

namespace Siemens.Automation.PMC.Business.Devices.MCBAFDDEM.Action
{
    public class ResetEnergyCounters : MCBAFDDEMDeviceAction
    {
        public ResetEnergyCounters(Device device, string actionText) : base(device,actionText)
        {

        }
        protected override bool Confirmation()
        {
            // Uses the base class's standard prompt rather than the ConfirmationDialog defined in
            // MCBAFDDEMDeviceAction.
            return StandardConfirmation();
        }

        public override void Execute()
        {
            IAddress address = new Siemens.Automation.PMC.Protocols.Address((ushort)3670, (ushort)1);
            ProgressBarDialog.PerformStep(50);
            this.SendToDevice(address, new ActionCommand(2069));
            ProgressBarDialog.PerformStep(100);
        }
    }
}
