/*
 * Erases the inactive breaker picked out by order and serial number, after the standard
 * confirmation and without a progress bar. A send that reports failure is recorded as a Modbus
 * exception error on Status.
 */
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    public class DeleteBreakerImage : BDSDeviceAction
    {
        public string OrderNumberComCan { get; set; }

        public string SerialNumberComCan { get; set; }

        public DeleteBreakerImage(Device device, string actionText)
            : base(device, actionText)
        {
            DisableProgressBar = true;
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            var command = DeviceCommandFactory.CreateEraseInactiveBreaker(Device, OrderNumberComCan, SerialNumberComCan);

            if (!SendToDevice(command.Item1, command.Item2))
            {
                Status.SetError<DeviceActionError.ModbusExceptionError>();
            }   
        }
    }
}
