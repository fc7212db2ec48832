/*
 * Drives the device's blinking through register 97. Quiet execution calls StartBlinking, waits 500
 * ms and calls StopBlinking; otherwise the blinking dialog receives both methods as callbacks.
 * Each callback writes the single value 1 to register 97 via SendToDevice and returns whether that
 * send succeeded.
 */
using System;
using System.Threading;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.MCBAFDDEM.Action
{
    public class SetBlinkingMode : MCBAFDDEMDeviceAction, IBlinkingCommandProvider
    {
        private const ushort BlinkingRegisterAddress = 97;

        /// <summary>
        /// Both the progress bar and the confirmation step are turned off, so Execute runs without
        /// either.
        /// </summary>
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
                SetBlinkingBox.Show(this.Device.Handle, StartBlinking, StopBlinking);
            }
        }

        #region IBlinkingCommandProvider

            public bool StartBlinking()
            {
                ushort[] data = { 1 };

                return SendToDevice(new Address(BlinkingRegisterAddress), new ActionCommand(data));
            }

            public bool StopBlinking()
            {
                ushort[] data = { 1 };

                return SendToDevice(new Address(BlinkingRegisterAddress), new ActionCommand(data));
            }

        #endregion
    }
}
