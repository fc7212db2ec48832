using System.Net;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Ethernet interface of a device; an RS485 gateway is reached through its IP address.
	/// </summary>
	public class EthernetInterface
	{
		public System.Net.IPAddress IPAddress { get; set; }

		public int Port { get; set; }

		public string DeviceName { get; set; }

		public string Gateway { get; set; }

		public string SubnetMask { get; set; }

		public EthernetProtocol Protocol { get; set; }

		public string ProtocolText { get; set; }
	}
}
