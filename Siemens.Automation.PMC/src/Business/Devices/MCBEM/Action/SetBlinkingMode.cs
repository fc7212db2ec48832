/*
 * Device action that writes the blink commands: in quiet mode it sends the start command, sleeps
 * 500 ms and sends the stop command. Otherwise it opens SetBlinkingBox and passes StartBlinking
 * and StopBlinking as callbacks.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Parameter;
using System;

namespace Siemens.Automation.PMC.Business.Devices.MCBEM.Action
{
    public class SetBlinkingMode : MCBEMDeviceAction, IBlinkingCommandProvider
    {
        #region Inherited member functions

        public SetBlinkingMode(Device device, string actionText)
            : base(device, actionText)
        {
            // This action shows no progress bar and no confirmation dialog.
            DisableProgressBar = true;
            DisableConfirmation = true;
        }
        public override void Execute()
        {
            if (IsQuiet)
            {
                StartBlinking();
                System.Threading.Thread.Sleep(500);
                StopBlinking();
                return;
            }

            SetBlinkingBox.Show(Device.Handle, StartBlinking, StopBlinking);
        }

        public bool StartBlinking()
        {
            // Writes a single value 1 to address 97 through SendToDevice and returns whether that
            // send succeeded.
            var actionCommand = new ActionCommand(new ushort[] { 1 });
            return SendToDevice(new Address(97), actionCommand);
        }

        public bool StopBlinking()
        {
            var actionCommand = new ActionCommand(new ushort[] { 1 });
            return SendToDevice(new Address(97), actionCommand);
        }
        #endregion
    }
}
