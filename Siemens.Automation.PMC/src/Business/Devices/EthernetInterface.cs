/*
 * Settings holders for a device's Ethernet connection (address, port, protocol, subnet, gateway
 * and HTTP port), with a DHCP flag added by the subclass.
 */
using System;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class EthernetInterface
    {
        public string DeviceName { get; set; }

        public HostAddress HostAddress { get; set; }

        public UInt16 Port { get; set; }

        public EthernetProtocol Protocol { get; set; }

        public string SubnetMask { get; set; }

        public string Gateway { get; set; }

        /// <summary>
        /// Links to another interface's settings; GatewayHostAddress reads its address from here.
        /// </summary>
        public EthernetInterface GatewayInterface { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [gateway service is switched off].
        /// This is a gateway device specific configuration.
        /// </summary>
        public bool IsGatewayServiceStopped { get; set; }

        public HostAddress GatewayHostAddress
        {
            // When no gateway interface is linked, this yields HostAddress.Empty rather than null.
            get { return GatewayInterface != null ? GatewayInterface.HostAddress : HostAddress.Empty; }
        }

        public string GatewayName { get; set; }

        public int GatewayPort { get; set; }

        public UInt16 HttpPort { get; set; }

        public int ExternalIdentifier { get; set; }
    }

    public class EthernetInterfaceWithDhcp : EthernetInterface
    {
        public bool Dhcp { get; set; }
    }
}
