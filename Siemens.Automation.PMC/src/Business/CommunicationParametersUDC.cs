/*
 * Reports its own UDC communication type and accepts every device type as a slave, adding slaves
 * through the base UDC helper. Ethernet setup fixes the HTTP port at 80. Gateway setup zeroes
 * DeviceInterface and sets the gateway port to 502, the standard Modbus TCP port.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business
{
    internal class CommunicationParametersUDC : CommunicationParameters
    {
        private static readonly List<PropertyMapping> s_PropertyMappings = new List<PropertyMapping>
        {
            new PropertyMapping("Handle.Name","Name"),
            new PropertyMapping("Firmware", "Firmware"),
            new PropertyMapping("FirmwareRevision", "FirmwareRevision"), //IM0, PmConfiguration,PacParameters
            new PropertyMapping("DeviceInterface", "DeviceInterface"),
            new PropertyMapping("Slot1","Slot1_PluggedModule"),  // PmConfiguration,PacParameters
            new PropertyMapping("PlantIdentifier", "PlantIdentifier"),     // IM1,PmConfiguration,PacParameters
            new PropertyMapping("LocationIdentifier", "LocationIdentifier"),   // IM1, PmConfiguration,PacParameters
            new PropertyMapping("OrderNumber", "OrderNumber"), // IM0 PmConfiguration, PacParameters,
            new PropertyMapping("SerialNumber", "SerialNumber"),     // IM0 PmConfiguration, PacParameters

        };

        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }

        internal override ComInterfaceEnum GetCommunicationType()
        {
            return ComInterfaceEnum.UDC;
        }

        protected override void SetDeviceModbusAddressAndPortForEthernet()
        {
            Tcp.HttpPort = 80;
        }

        /// <summary>
        /// No slot or module is touched, unlike PAC4200; these two assignments are the whole
        /// gateway setup.
        /// </summary>
        protected override void ConfigureAsGateway(bool isForce)
        {
            DeviceInterface = 0;
            Tcp.GatewayPort = 502;
        }

        protected override void AddSlave(IProjectItemHandle slaveHandle, bool isForce)
        {
            AddSlaveToUDC(slaveHandle, isForce);
        }

        /// <summary>
        /// Every type passes, so the device type alone never rules out a slave here.
        /// </summary>
        protected override bool IsValidGatewayFor(TypeId typeId)
        {
            return true;
        }
    }
}
