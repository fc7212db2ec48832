/*
 * Makes the device blink. In quiet mode it starts blinking, waits half a second and stops.
 * Otherwise it opens a dialog that is given StartBlinking and StopBlinking to call itself.
 */
using System.Threading;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.AUXCOM.Action
{
    public class SetBlinkingMode : AUXCOMDeviceAction, IBlinkingCommandProvider
    {
        public SetBlinkingMode(Device device, string actionText)
            : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableConfirmation = true;
        }

        public override void Execute()
        {
            if (IsQuiet)
            {
                StartBlinking();
                Thread.Sleep(500);
                StopBlinking();
            }
            else
            {
                SetBlinkingBox.Show(Device.Handle, StartBlinking, StopBlinking);
            }
        }

        public bool StartBlinking()
        {
            ushort[] values = {1};
            // Start and stop both write the single value 1 to address 0x61, and SendToDevice's
            // result is returned as the success flag.
            return SendToDevice(new Address( 0x61 ), new ActionCommand( values ));
        }
        
        public bool StopBlinking()
        {
            ushort[] values = {1};//do not change, it is acknowledge value to stop blinking
            return SendToDevice(new Address( 0x61 ), new ActionCommand( values ));
        }
    }
}
