/*
 * A device action that sends a confirm-configuration command, built by DeviceCommandFactory, to
 * the device once the user has confirmed. If sending fails, it records a Modbus exception error.
 */
using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    public class ConfirmConfiguration : BDSDeviceAction
    {
        public ConfirmConfiguration(Device device, string actionText) : base(device, actionText)
        {
            // The progress bar is off, but confirmation stays enabled, so the Confirmation
            // override below applies.
            DisableProgressBar = true;
            DisableConfirmation = false;
        }

        protected override bool Confirmation()
        {
            // A failed write-protection check ends confirmation before the standard prompt is
            // shown.
            if (!CheckWriteProtection())
                return false;

            return StandardConfirmation();
        }

        public override void Execute()
        {
            Tuple<IAddress, ActionCommand> commandInfo = DeviceCommandFactory.CreateConfirmConfiguration(this.Device);
            if (!SendToDevice(commandInfo.Item1, commandInfo.Item2))
            {
                Status.SetError<ModbusExceptionError>();
            }
        }
    }
}
