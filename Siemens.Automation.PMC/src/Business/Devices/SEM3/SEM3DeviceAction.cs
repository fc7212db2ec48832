/*
 * Confirms that the connected device is an SEM3 before an action runs. It reads the serial number
 * property from the device and accepts it only when the ninth character of its text is 'K'. A
 * failed read sets a Modbus exception error on the action status.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.SEM3
{
    internal class SEM3DeviceAction : DeviceAction
    {
        private const short DEVICETYPEINDEX = 8;

        /// <summary>
        /// Initializes a new instance of the SEM3DeviceAction class.
        /// </summary>
        public SEM3DeviceAction(Device device, string text) : base(device, text)
        {
        }

        /// <summary>
        /// Overridden. Handle permission
        /// </summary>
        public override bool DeviceValidation()
        {
            if (!IsSEM3Device())
            {
                return false;
            }
            return true;
        }
        protected bool IsSEM3Device()
        {

            ushort[] values;
            var serial = Device.ParameterSetProperties.Get("SerialNumber").GetShadow<IDeviceProperty>();
            // A failed read sets an error status and returns false.
            if (!this.ReceiveFromDevice((IAddress)serial, out values))
            {
                Status.SetError<ModbusExceptionError>();
                return false;
            }
            // The raw registers are stored first so that Value can give the serial number as text
            // for the character check.
            serial.TransportValue = values;
            // Index 8 is zero-based, so it is the ninth character: for example 'ABCDEFGHK' passes
            // because its last character is 'K'.
            if (serial.Value.ToString()[DEVICETYPEINDEX] != 'K')
            {
                return false;
            }
            return true;
        }

    }
}
