/*
 * Maps this device type's communication fields to device parameters: the name, the device
 * interface, order and serial numbers (from the IM0_DATA_ORIG_ parameters) and the plant
 * identifier. Ethernet setup fixes the TCP port. GetCommunicationType resolves the channel from
 * the PC-side interface string first, then from DeviceInterface, and covers Ethernet and IR/USB as
 * well as the two serial kinds.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// The communication parameters for ATC6300.
    /// </summary>
    internal class CommunicationParametersATC6300 : CommunicationParameters
    {
        /// <summary>
        /// Filled once in the static constructor and shared by every instance through
        /// GetPropertyMappings.
        /// </summary>
        private static readonly List<PropertyMapping> s_PropertyMappings;

        static CommunicationParametersATC6300()
        {
            s_PropertyMappings = new List<PropertyMapping>
            {
                                      new PropertyMapping("Handle.Name", "Name"),
                                      new PropertyMapping("DeviceInterface", "DeviceInterface"),
                                      new PropertyMapping("OrderNumber", "IM0_DATA_ORIG_OrderNumber"),
                                      new PropertyMapping("SerialNumber", "IM0_DATA_ORIG_SerialNumber"),
                                      new PropertyMapping("PlantIdentifier", "PlantIdentifier"),
                                 };
        }

        /// <summary>
        /// Gets the property mappings.
        /// </summary>
        /// <returns>List of the property mapping.</returns>
        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }

        /// <summary>
        /// Only the port is assigned, and the base implementation is not called, so no other
        /// Ethernet addressing step runs for this type.
        /// </summary>
        protected override void SetDeviceModbusAddressAndPortForEthernet()
        {
            Tcp.Port = 1001;
        }

        internal override ComInterfaceEnum GetCommunicationType()
        {

            // The PC interface string takes precedence: "---" gives Undefined and "OverGateway"
            // gives SerialRS485 before DeviceInterface is examined.
            switch (PCInterface)
            {
                case "---": return ComInterfaceEnum.Undefined;
                case "OverGateway": return ComInterfaceEnum.SerialRS485;
                default:
                    {
                        // For any other PC interface string, the device interface decides. For
                        // example, DeviceInterface Ethernet returns ComInterfaceEnum.Ethernet and
                        // IR_USB returns Cx01IrUsb.
                        switch (DeviceInterface)
                        {
                            case DeviceInterfaceProtocol.RS485_Bus: return ComInterfaceEnum.SerialRS485;
                            case DeviceInterfaceProtocol.RS232: return ComInterfaceEnum.SerialRS232;
                            case DeviceInterfaceProtocol.Ethernet: return ComInterfaceEnum.Ethernet;
                            case DeviceInterfaceProtocol.IR_USB: return ComInterfaceEnum.Cx01IrUsb;
                            // Any device interface value without its own case falls back to
                            // SerialRS485.
                            default:
                                return ComInterfaceEnum.SerialRS485;
                        }
                    }
            }

        }
    }
}
