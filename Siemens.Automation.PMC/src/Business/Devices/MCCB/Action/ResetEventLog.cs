/*
 * Resets the device's event log through its gateway parent. Execute builds a reset-events command
 * for the device's address and the gateway's type, sends it, and advances the progress bar. When
 * the device has no gateway parent, it records a hardware configuration error instead.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    public class ResetEventLog : MCCBDeviceAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResetEventLog"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public ResetEventLog(Device device, string actionText) : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        /// <summary>
        /// Resets the event log of the device.
        /// </summary>
        public override void Execute()
        {
            var gatewayHandle = Device.Handle.GetGatewayParent();
            // Without a gateway parent there is no route for the command, so nothing is sent.
            if (gatewayHandle != null)
            {
                ProgressBarDialog.PerformStep(50);
                // UDC gateways address the device by its external identifier, and other gateways
                // by its Modbus address. Either value is cast to ushort.
                var command = DeviceCommandFactory.CreateResetEvents(Device.Handle.IsUDCGateway ? (ushort)Device.Handle.Communication.ExternalIdentifier : (ushort)Device.Handle.Communication.ModbusAddress, gatewayHandle.TypeId);
                ProgressBarDialog.PerformStep(75);
                SendToDevice(command.Item1, command.Item2);
                ProgressBarDialog.PerformStep(100);
            }
            else
            {
                // The failure is recorded on Status rather than thrown, and the progress bar is
                // left unchanged.
                Status.SetError<WrongHardwareConfigurationError>();
            }
        }
    }
}
