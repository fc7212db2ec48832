using System.Net;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Ethernet interface of a device; an RS485 gateway is reached through its IP address.
	/// </summary>
	public class EthernetInterface
	{
		public IPAddress IPAddress { get; set; }
	}
}
