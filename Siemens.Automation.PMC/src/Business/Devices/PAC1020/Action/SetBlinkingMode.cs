using System.Threading;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020.Action
{
    public class SetBlinkingMode : PAC1020DeviceAction, IBlinkingCommandProvider
    {
        public SetBlinkingMode(Device device, string actionText)
            : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableConfirmation = true;
        }

        /// <summary>
        /// This method opens a dialog for user to set device over Modbus to a state. User is also able to stop this state, as well close device.
        /// if user close dialog, the blink the state will be stop and device will be write back
        /// </summary>
        public override void Execute()
        {
            // Refused only when both general and display write protection block it; either scope
            // by itself is enough to allow blinking.
            if (!CheckWriteProtection(WriteProtectionScopes.General) && !CheckWriteProtection(WriteProtectionScopes.Display))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return;
            }

            // In quiet mode there is no dialog, so the display blinks for about half a second and
            // is then stopped.
            if (IsQuiet)
            {
                StartBlinking();
                Thread.Sleep(500);
                StopBlinking();
            }
            else
                SetBlinkingBox.Show(Device.Handle, this.StartBlinking, this.StopBlinking);
        }
        #region BlinkingDialogStuff

        public bool StartBlinking()
        {
            // Register 65326 controls blinking: 1 starts it and 0 stops it.
            return SendToDevice(new Address(65326), new ActionCommand(1));
        }

        public bool StopBlinking()
        {
            return SendToDevice(new Address(65326), new ActionCommand(0));
        }
        #endregion
    }
}
