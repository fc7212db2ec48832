/*
 * Makes the device blink. Both commands write to the same address, 1 to start and 0 to stop.
 */
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    using Controls;
    using Siemens.Automation.PMC.Protocols;

    public class SetBlinkingMode : PAC4200DeviceAction, IBlinkingCommandProvider
    {
        #region Constructor
        public SetBlinkingMode(Device device, string actionText)
            : base(device, actionText)
        {
            // This action shows no progress bar.
            DisableProgressBar = true;
        }
        #endregion

        #region Methods
        protected override bool Confirmation()
        {
            return CheckWriteProtection();
        }

        public override void Execute()
        {
            // In quiet mode the device blinks for half a second with no user interaction;
            // otherwise the box drives the start and stop callbacks.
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
            return SendToDevice(new Address(65326), new ActionCommand(1));
        }

        public bool StopBlinking()
        {
            return SendToDevice(new Address(65326), new ActionCommand(0));
        }
        #endregion
    }
}
