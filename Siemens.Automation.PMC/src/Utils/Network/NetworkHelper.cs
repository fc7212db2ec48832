/*
 * Wraps a network interface to expose its name and its IPv4 unicast addresses. It also lists the
 * interfaces that are not loopback and have at least one IPv4 address.
 */
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

namespace Siemens.Automation.PMC.Utils.Network {
	/// <exclude/>
	public class NetworkInterfaceInfo {
		private readonly NetworkInterface nic;

		public string Name {
			get {
				return this.nic.Name;
			}
		}

		/// <summary>
		/// Read again from the interface on every access and never cached, so a change to the
		/// addresses shows up at the next call.
		/// </summary>
		public IPAddress[] IpV4Adresses {
			get {
				return nic
					.GetIPProperties()
					.UnicastAddresses
					.Where((UnicastIPAddressInformation adress) => { return adress.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork; })
					.Select((UnicastIPAddressInformation adress) => { return adress.Address; })
					.ToArray();
			}
		}

		public NetworkInterfaceInfo(NetworkInterface nic) {
			this.nic = nic;
		}

		/// <summary>
		/// Produces the name followed by each IPv4 address after a comma and space, or just the
		/// name when the interface has none.
		/// </summary>
		public override string ToString() {
			StringBuilder builder = new StringBuilder(this.Name);
			foreach (IPAddress address in this.IpV4Adresses) {
				builder.Append(", ").Append(address);
			}
			return builder.ToString();
		}
	}

	/// <exclude/>
	public static class NetworkHelper {
		/// <summary>
		/// An interface passes only if it has unicast addresses, is not loopback and at least one
		/// of its unicast addresses is IPv4.
		/// </summary>
		public static NetworkInterfaceInfo[] GetNetworkInterfaceInfoOfNicsHavingIpv4Addresses() {
			return System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
				.Where(
					nic => nic.GetIPProperties().UnicastAddresses.Count > 0
							&& nic.NetworkInterfaceType != NetworkInterfaceType.Loopback
							&& nic.GetIPProperties().UnicastAddresses.Any(
								(address) => {
									return address.Address.AddressFamily == AddressFamily.InterNetwork;
								}))
				.Select(
					(NetworkInterface nic) => {
						return new NetworkInterfaceInfo(nic);
					})
				.ToArray();
		}
	}
}
