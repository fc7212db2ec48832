/*
 * Makes the device blink. In quiet mode it starts blinking, waits about half a second and stops,
 * with no user interaction; otherwise a dialog receives the start and stop methods as callbacks
 * and drives them.
 */
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
    public class SetBlinkingMode : PAC2200DeviceAction, IBlinkingCommandProvider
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

        /// <summary>
        /// Both methods write to the same command address, with 1 for start and 0 for stop, and
        /// each returns whether the send succeeded.
        /// </summary>
        public bool StartBlinking()
        {
            return SendToDevice(new Address(65326), new ActionCommand(1));
        }

        public bool StopBlinking()
        {
            return SendToDevice(new Address(65326), new ActionCommand(0));
        }
    }
}
