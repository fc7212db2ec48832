/*
 * Sends an include-breaker command for the breaker identified by OrderNumber and SerialNumber. The
 * user confirms first, and the action runs without a progress bar.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;

using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    public class IncludeBreaker : BDSDeviceAction
    {
        public string OrderNumber { get; set; }
        public string SerialNumber { get; set; }

        public IncludeBreaker(Device device, string actionText) : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableConfirmation = false;
        }

        protected override bool Confirmation()
        {
            // Returning false here cancels the action before Execute when write protection is
            // active.
            if (!CheckWriteProtection())
            {
                return false;
            }
            return StandardConfirmation();
        }   

        public override void Execute()
        {
            var actionCommand = DeviceCommandFactory.CreateIncludeBreaker(Device, OrderNumber, SerialNumber);
            // Item1 and Item2 of the command pair are passed to SendToDevice; when it returns
            // false, the status gets a Modbus exception error.
            if (!SendToDevice(actionCommand.Item1, actionCommand.Item2))
            {
                Status.SetError<ModbusExceptionError>(); 
            }
        }
    }
}
