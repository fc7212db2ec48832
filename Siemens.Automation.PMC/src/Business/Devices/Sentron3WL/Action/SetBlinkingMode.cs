/*
 * Makes a 3WL device blink its LED by writing a one-word command to register 0xA119. In quiet mode
 * this happens once, with a short pause; otherwise SetBlinkingBox lets the user control it.
 */
using System;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action {
	public class SetBlinkingMode : Sentron3WLDeviceAction, IBlinkingCommandProvider {

		public SetBlinkingMode(Device device, String actionText)
			: base(device, actionText) {
            this.DisableProgressBar = true;
            this.DisableConfirmation = true;
		}

		public override void Execute() {
			// In quiet mode no dialog is shown, and start and stop are sent back to back with only
			// the pause between them.
			if (this.IsQuiet) {
				this.StartBlinking();
				Thread.Sleep(500);// do NOT send the command too quickly!
				this.StopBlinking();
			} else {
                SetBlinkingBox.Show(Device.Handle, StartBlinking, StopBlinking);
            }
        }

        /// <summary>
        /// Start blinking LED.
        /// </summary>
        public bool StartBlinking() {
            ushort[] start = new ushort[] { 1 };
            // Both this method and StopBlinking are passed to SetBlinkingBox as callbacks, and
            // each returns SendToDevice's result.
            return SendToDevice(new Address((ushort) 0xA119), new ActionCommand(start));
        }

        /// <summary>
        /// Stop blinking LED.
        /// </summary>
        public bool StopBlinking() {
            ushort[] start = new ushort[] { 1 };
		    return SendToDevice(new Address((ushort) 0xA119), new ActionCommand(start));
        }
    }
}
