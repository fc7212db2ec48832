using System.Threading;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200T.Action {
    /// <summary>
    /// 	Set device in blink mode or reset.
    /// </summary>
    public class SetBlinkingMode : PAC3200TDeviceAction, IBlinkingCommandProvider {
        #region Constructors (1)
        /// <summary>
        /// Initializes a new instance of the <see cref="SetBlinkingMode"/> class.
        /// 
        /// The one and only constructor.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public SetBlinkingMode(Device device, string actionText)
            : base(device, actionText) {
            // Blinking has neither a progress bar nor a confirmation prompt.
            DisableProgressBar = true;
            DisableConfirmation = true;
        }

        #endregion Constructors 

        #region Methods (4) 
        // Public Methods (4) 

        /// <summary>
        /// Executes the action.
        /// Shows blink dialog (if not in silent mode) or blinks once if in silent mode.
        /// </summary>
        public override void Execute() {
            // Quiet mode blinks once for half a second without any UI.
            if (IsQuiet) {
                StartBlinking();
                Thread.Sleep(500);
                StopBlinking();
            } else {
                // The box calls the start and stop delegates as the user toggles the display
                // flashing.
                SetBlinkingBox.Show(Device.Handle, () => StartBlinking(), () => StopBlinking());
            }
        }

        /// <summary>
        /// Starts blinking of the device display.
        /// </summary>
        /// <returns></returns>
        public bool StartBlinking() {
            // Writing 1 to this command address starts the display flashing and 0 stops it.
            return SendToDevice(new Address(0xFF2E), new ActionCommand(1));
        }
        /// <summary>
        /// Stops the blinking of the device display.
        /// </summary>
        /// <returns></returns>
        public bool StopBlinking() {
            return SendToDevice(new Address(0xFF2E), new ActionCommand(0));
        }
        #endregion Methods 
    }
}
