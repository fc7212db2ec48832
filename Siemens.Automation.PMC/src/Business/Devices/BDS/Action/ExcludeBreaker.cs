/*
 * Sends an exclude-breaker command for the breaker identified by OrderNumber and SerialNumber. The
 * user is asked to confirm first, and the action runs without a progress bar.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    public class ExcludeBreaker : BDSDeviceAction
    {
        public string OrderNumber { get; set; }
        public string SerialNumber { get; set; }

        public ExcludeBreaker(Device device, string actionText) : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableConfirmation = false;
        }

        protected override bool Confirmation()
        {
            // Write protection is checked inside Confirmation, so a protected device never reaches
            // Execute.
            if (!CheckWriteProtection())
            {
                return false;
            }
            return StandardConfirmation();
        }   

        public override void Execute()
        {
            var actionCommand = DeviceCommandFactory.CreateExcludeBreaker(Device, OrderNumber, SerialNumber);
            // The factory returns a pair of target and payload; a failed send is recorded as a
            // Modbus exception error.
            if (!SendToDevice(actionCommand.Item1, actionCommand.Item2))
            {
                Status.SetError<ModbusExceptionError>(); 
            }
        }
    }
}
