/*
 * Makes a device blink so it can be found, by sending a ping built by DeviceCommandFactory to
 * Modbus address 0xFF. In quiet mode it blinks for half a second on its own. Otherwise a dialog
 * receives StartBlinking and StopBlinking as callbacks, so the user controls when the blinking
 * starts and stops.
 */
using System;
using System.Threading;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.DSP800.Action
{
    public class SetBlinkingMode : DSP800DeviceAction, IBlinkingCommandProvider
    {
        public SetBlinkingMode(Device device, string actionText) : base(device, actionText)
        {
            // Blinking is immediate, so neither progress bar nor confirmation prompt is shown.
            DisableProgressBar = true;
            DisableConfirmation = true;
        }

        public override bool DeviceValidation()
        {
            // In update mode the base validation is skipped and the action may run.
            if (IsUpdateMode())
            {
                return true;
            }
            return base.DeviceValidation();
        }

        /// <summary>
        /// Executes the specified action.
        /// </summary>
        public override void Execute()
        {
            if (IsQuiet)
            {
                // The results of the start and stop sends are not checked here. The calling thread
                // is blocked for the 500 ms between them.
                StartBlinking();
                Thread.Sleep(500);
                StopBlinking();
                return;
            }

            // The dialog calls the two methods with the device's window handle as owner.
            SetBlinkingBox.Show(Device.Handle,StartBlinking,StopBlinking);            
        }

        /// <summary>
        /// Starts the blinking manually.
        /// </summary>
        public bool StartBlinking()
        {
            // The factory's address is overwritten with ModbusAddress 0xFF before sending.
            System.Tuple<IAddress, ActionCommand> pingCommand = DeviceCommandFactory.CreatePing(Device);
            ((Address)pingCommand.Item1).ModbusAddress = 0xFF;
            // Returns the send result: false if the device could not be reached.
            if (!SendToDevice(pingCommand.Item1, pingCommand.Item2))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stops the blinking manually.
        /// </summary>
        public bool StopBlinking()
        {
            var pingCommand = DeviceCommandFactory.CreatePing(Device);
            ((Address)pingCommand.Item1).ModbusAddress = 0xFF;
            // Reuses only the ping address and sends ActionCommand(1) in place of the ping
            // command.
            if (!SendToDevice((Address)(pingCommand.Item1), new ActionCommand(1)))
            {
                return false;
            }
            return true;
        }
    }
}
