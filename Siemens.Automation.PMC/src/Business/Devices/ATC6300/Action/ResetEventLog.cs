/*
 * Clears the device's event log by sending the ResetEventLog entry of the command menu as a
 * "CommandMenuCmd" command, with the standard confirmation as its Confirmation override.
 */
using log4net;
using Siemens.Automation.PMC.Protocols.Modbus;
using System;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    /// <summary>
    /// Action to reset the event log of the Device
    /// </summary>
    public class ResetEventLog : ATC6300DeviceAction
    {
        public ResetEventLog(Device device, string actionText)
            : base(device, actionText)
        { }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            var cmdTuple = DeviceCommandFactory.CreateCommandTuple(Device, "CommandMenuCmd", (ushort)ATC6300CommandMenuCmd.ResetEventLog);
            // A false return from SendToDevice is recorded as a ModbusExceptionError on the action
            // status, while success leaves the status untouched.
            if (!SendToDevice(cmdTuple))
                Status.SetError<Siemens.Automation.PMC.Business.Devices.DeviceActionError.ModbusExceptionError>();
        }
    }
}
