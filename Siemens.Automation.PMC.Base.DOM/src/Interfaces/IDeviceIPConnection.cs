/*
 * Sets IP address, netmask and gateway on the device with the given Ethernet address and returns
 * success. Warning 1591, for missing XML comments, is disabled from here on.
 */
using System.Net;
using System.Net.NetworkInformation;
#pragma warning disable 1591
namespace Siemens.Automation.PMC.Base.Interfaces
{
	public interface IDeviceIPConnection
	{
		bool SetIPAddress(PhysicalAddress ethernetAddress, IPAddress newIPAddress, IPAddress newNetmask, IPAddress newGateway);
	}
}
