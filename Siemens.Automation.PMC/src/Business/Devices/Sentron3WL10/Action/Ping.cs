using Siemens.Automation.PMC.Business.Devices.DeviceActionError;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Action
{
    /// <summary>
    /// Informs the device interface class about the ping command.
    /// </summary>
    public class Ping : Sentron3WL10DeviceAction
    {
        /// <summary>
        /// Defines the textual output describing the action.
        /// </summary>
        /// <param name="device">Device for which the action is defned.</param>
        /// <param name="actionText">Text that will be used as action descriptor for the performed action.</param>
        public Ping(Device device, string actionText) : base(device, actionText)
        {
        }

        /// <summary>
        /// Abstract overriding method checking the connectivity with the device.
        /// </summary>
        public override void Execute()
        {
            // The check depends on the interface value in the device's communication handle, so a
            // new interface value needs its own case here.
            switch (this.Device.Handle.Communication.DeviceInterface)
            {
                // Interface 0 checks the device type rather than the serial interface.
                case 0:
                    this.CheckDeviceType();
                    break;
                // Interfaces 1 and 4 share the same serial check.
                case 1:
                    this.CheckSerialInterface();
                    break;
                case 4:
                    this.CheckSerialInterface();
                    break;
                // Any other interface value is unsupported and reports an error instead of
                // checking.
                default:
                    this.Status.SetError<ModbusExceptionError>();
                    break;
            }
        }
    }
}
