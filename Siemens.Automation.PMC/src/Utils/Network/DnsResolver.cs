/*
 * Resolves a host name to its first IPv4 address using Dns.GetHostEntry. A lookup failure or a
 * missing IPv4 address is logged as a warning and returns a fallback value: an empty string from
 * one method, IPAddress.None from the other. Exception types other than these two are not caught.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using log4net;

namespace Siemens.Automation.PMC.Utils.Network {
	/// <exclude />
	public class DnsResolver : IResolver {
		/// <summary>
		/// The log4net logger is named after this class.
		/// </summary>
		private static readonly ILog s_Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Returns the first IPv4 address of the host, or an empty string when the name cannot be
		/// resolved or has no IPv4 address.
		/// </summary>
		public string ResolveByName(string name) {
			try {
				return Dns.GetHostEntry(name).AddressList
					.First(x => {
						return (x.AddressFamily == AddressFamily.InterNetwork);
					})
					.ToString();
			} catch (SocketException e){
				s_Logger.WarnFormat("Unknown DNS name \"{0}\", error: {1}", name, e.Message);
				return "";
			} catch (InvalidOperationException) {
				s_Logger.WarnFormat("No IPv4 address for DNS name \"{0}\"", name);
				return "";
			}
		}

		public IPAddress ResolveToIpAddress(string name) {
			try {
				return Dns.GetHostEntry(name).AddressList
					.First(x => {
						return (x.AddressFamily == AddressFamily.InterNetwork);
					});
			} catch (SocketException e) {
				s_Logger.WarnFormat("Unknown DNS name \"{0}\", error: {1}", name, e.Message);
				// IPAddress.None is a real address value, so callers must compare against it
				// rather than check for null.
				return IPAddress.None;
			} catch (InvalidOperationException) {
				s_Logger.WarnFormat("No IPv4 address for DNS name \"{0}\"", name);
				return IPAddress.None;
			}
		}
	}
}
