/*
 * Makes the device blink so that it can be found, by writing 1 to register 0xFF2E to start and 0
 * to stop. In quiet mode it blinks for half a second. Otherwise SetBlinkingBox receives both
 * methods as callbacks and calls them while it is open. The constructor turns off the progress bar
 * and the confirmation step.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using NodaTime;
using System.Threading;
using System;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action
{
    public class SetBlinkingMode : PAC3200DeviceAction, IBlinkingCommandProvider
    {
         public SetBlinkingMode(Device device, string actionText) : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableConfirmation = true;
        }

        public override void Execute()
        {
            if (IsQuiet)
            {
                StartBlinking();
                // The device blinks for about 500 ms between the start and stop writes.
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
            return SendToDevice(new Address(0xFF2E), new ActionCommand(new ushort[] { (ushort)(1) }));
        }

        public bool StopBlinking()
        {
            return SendToDevice(new Address(0xFF2E), new ActionCommand(new ushort[] { (ushort)(0) }));
        }
    }
}
