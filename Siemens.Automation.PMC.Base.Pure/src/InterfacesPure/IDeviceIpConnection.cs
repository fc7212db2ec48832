/*
 * Sets a device's IP address, netmask and gateway, picking the device by its Ethernet physical
 * address, and returns a bool.
 */
using System.Net;
using System.Net.NetworkInformation;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    public interface IDeviceIPConnection
    {
        bool SetIPAddress(PhysicalAddress ethernetAddress, IPAddress newIPAddress, IPAddress newNetmask, IPAddress newGateway);
    }
}
