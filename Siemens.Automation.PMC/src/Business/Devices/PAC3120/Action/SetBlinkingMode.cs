/*
 * Makes the device blink by writing 1 to the blinking request register to start and 0 to stop.
 * Execute either blinks for half a second on its own or opens SetBlinkingBox, which calls
 * StartBlinking and StopBlinking as the user asks.
 */
using System;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    public class SetBlinkingMode : PAC3120DeviceAction, IBlinkingCommandProvider
    {
        private const ushort BlinkingRequestRegNumber = 65326;

        public SetBlinkingMode(Device device, string actionText) : base(device, actionText) 
        {
            DisableProgressBar = true;
            DisableConfirmation = true;
        }

        public override void Execute()
        {
            // Fails only when both the General and the Display checks fail; either one passing is
            // enough.
            if (!CheckWriteProtection(WriteProtectionScopes.General) && !CheckWriteProtection(WriteProtectionScopes.Display))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return;
            }

            // Quiet mode gives a single 500 ms blink with no dialog.
            if (IsQuiet)
            {
                StartBlinking();
                Thread.Sleep(TimeSpan.FromMilliseconds(500));
                StopBlinking();
                return;
            }

            SetBlinkingBox.Show(Device.Handle, StartBlinking, StopBlinking);
        }


        public bool StartBlinking()
        {
            return SendToDevice(new Address(BlinkingRequestRegNumber), new ActionCommand((ushort)1));
        }

        public bool StopBlinking()
        {
            return SendToDevice(new Address(BlinkingRequestRegNumber), new ActionCommand((ushort)0));
        }
    }
}
