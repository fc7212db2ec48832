/*
 * Sends a ping command to a breaker identified by its COM/CAN order and serial numbers, with no
 * confirmation and no progress bar. In quiet mode the ping is sent directly. Otherwise a blinking
 * dialog labelled with BreakerDeviceName receives the send function and runs it.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    public class PingBreaker : BDSDeviceAction
    {
        public string BreakerDeviceName { get; set; }
        public string OrderNumberComCan { get; set; }
        public string SerialNumberComCan { get; set; }

        public PingBreaker(Device device, string actionText) : base(device, actionText)
        {
            DisableProgressBar = true;
            DisableConfirmation = true;
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            // The command is built once before the closure, so every call of initFunction resends
            // the same command.
            var actionCommand = DeviceCommandFactory.CreatePingBreaker(Device, OrderNumberComCan, SerialNumberComCan);

            var initFunction = new System.Func<bool>(() =>
                                                     {
                                                         if (SendToDevice(actionCommand.Item1, actionCommand.Item2))
                                                         {
                                                             return true;
                                                         }
                                                         // A failed send is recorded on the status and also
                                                         // returned as false to whoever invoked the function.
                                                         Status.SetError<ModbusExceptionError>();
                                                         return false;
                                                     });

            if (IsQuiet)
            {
                initFunction();
            }
            else
            {
                // In non-quiet runs, initFunction goes to SetBlinkingBox.Show instead of being
                // called here, so that dialog decides whether and when the ping is sent.
                SetBlinkingBox.Show(BreakerDeviceName, TypeId.Sentron3VA, initFunction, null);
            }
        }
    }
}
