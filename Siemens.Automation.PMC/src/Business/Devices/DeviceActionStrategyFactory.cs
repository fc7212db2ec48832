using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Class DeviceActionStrategyFactory.
    /// </summary>
    class DeviceActionStrategyFactory : IDeviceActionStrategyFactory
    {
        /// <summary>
        /// Creates a TCP communication parameter setter.
        /// </summary>
        /// <param name="device">The device</param>
        /// <returns>Returns a strategy object to write the TCP parameters into the device firmware</returns>
        public SetTcpCommunicationParameters CreateTcpCommunicationParametersSetter(Device device)
        {
            // Devices that take the parameters in two slots. The order matters only for
            // readability, since the type sets do not overlap.
            if (device.Handle.TypeId == TypeId.PAC4200 || device.Handle.TypeId == TypeId.PAC3220)
            {
                return new SetTcpCommunicationParametersTwoSlots();
            }

            if (device.Handle.TypeId == TypeId.COM800 || device.Handle.TypeId == TypeId.COM100 || device.Handle.TypeId == TypeId.PAC3200)
            {
                return new SetTcpCommunicationParametersOneSlot();
            }

            // Any other device type gets the base setter.
            return new SetTcpCommunicationParameters();

        }
    }
}
