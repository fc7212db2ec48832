/*
 * Chooses the discovery protocol for a port. A TCP port with a gateway device gets the
 * behind-gateway variant when the gateway is a UMG, or a PAC4200 using the gateway Modbus
 * protocol. Every other case, including a null gateway, gets the plain serial protocol. Both
 * receive devicesToSearchFor as their filter unchanged, so the filter may be null.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    internal class SerialSerialDiscoverProtocolFactory : ISerialDiscoverProtocolFactory
    {
        public ISerialDiscoverProtocol Create(PortParameters portParameter, IProjectItemHandle gatewayDevice = null, TypeId[] devicesToSearchFor = null)
        {
            if (portParameter.CommunicationType == CommunicationType.Tcp && gatewayDevice != null)
            {
                if ((gatewayDevice.TypeId == TypeId.PAC4200 && portParameter.TcpParameters.Protocol == SerialProtocolType.GatewayModbus) ||
                    gatewayDevice.TypeId == TypeId.UMG)
                {
                    return new SerialDiscoverProtocolBehindUmg { DeviceFilter = devicesToSearchFor };
                }
            }
            return new SerialDiscoverProtocol { DeviceFilter = devicesToSearchFor };
        }
    }
}
