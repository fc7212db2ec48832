/*
 * Makes a CDC device blink by writing a command word to it, either briefly without interaction or
 * from a dialog that calls StartBlinking and StopBlinking.
 */
using System.Threading;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.CDC.Action
{
    public class SetBlinkingMode : CDCDeviceAction, IBlinkingCommandProvider
    {
        #region Constructors

        /// <summary>
        /// The action runs without a progress bar or a confirmation dialog.
        /// </summary>
        public SetBlinkingMode(Device device, string actionText) : base(device, actionText)
        {
            this.DisableProgressBar = true;
            this.DisableConfirmation = true;
        } 
       #endregion

        #region Class methods
        public override void Execute()
        {
            // In quiet mode the start and stop commands are sent half a second apart and no dialog
            // is shown.
            if (IsQuiet)
            {
                StartBlinking();
                Thread.Sleep(500);
                StopBlinking();
                return;
            }

            SetBlinkingBox.Show(this.Device.Handle, StartBlinking, StopBlinking);
        }
        #endregion

        #region IBlinkingCommandProvider

        public bool StartBlinking()
        {
            // Writes one word with value 1 to address 0x0061 and returns the result of
            // SendToDevice to the caller.
            var data = new ushort[] { 0x0001};
            return SendToDevice(new Protocols.Address(0x0061), new Protocols.ActionCommand(data));
        }

        public bool StopBlinking()
        {
            var data = new ushort[] { 0x0001 };
            return SendToDevice(new Protocols.Address(0x0061), new Protocols.ActionCommand(data));
        }
        #endregion
    }
}
