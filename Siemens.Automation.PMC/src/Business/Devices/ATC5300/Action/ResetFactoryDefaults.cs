using log4net;
using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.ATC5300.Action
{
    /// <summary>
    /// Action Class for reset factory defaults from flash
    /// </summary>
    public class ResetFactoryDefaults : ATC5300DeviceAction
    {
        /// <summary>
        /// ResetFactoryDefaults Constructor
        /// </summary>
        /// <param name="device">device</param>
        /// <param name="actionText">action description</param>
        public ResetFactoryDefaults(Device device, string actionText)
            : base(device, actionText)
        {
            // Confirmation is always required, because this action replaces the device
            // configuration with factory values.
            DisableConfirmation = false;
        }

        /// <summary>
        /// confirmation dialog
        /// </summary>
        /// <returns>true if the user confirmed</returns>
        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        /// <summary>
        /// execute
        /// </summary>
        public override void Execute()
        {
            // Reset all values from the RAM
            Tuple<IAddress, ActionCommand> command = DeviceCommandFactory.CreateCommandTuple(Device, "ResetDeviceCmd", 0xAA);
            // The device resets and sends no reply, so only a failure to send the command is
            // recorded as an error.
            if (!SendToDeviceNoResponse(command))
            {
                Status.SetError<ModbusExceptionError>();
            }
        }
    }
}
