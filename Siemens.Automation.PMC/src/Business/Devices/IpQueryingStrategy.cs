/*
 * Finds a device's current IP address by an IP-less search keyed on its MAC address, retrying
 * while nothing answers or the answer carries the configured default address. GetMACAddressInBytes
 * supplies the MAC, GetIpLessResult repeats the query on the main thread through a freshly bound
 * UDP client, and TryGetIpWithIpLessSearch checks the reply against the device type before setting
 * an error status or returning the address. The UDP client is the shared state, replaced on every
 * query and closed by Dispose.
 */
using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet;
using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class IpQueryingStrategy : IDisposable
    {
        /// <summary>
        /// A reply carrying this configured "DefaultIP" address is counted as a broken network, not
        /// as a found address.
        /// </summary>
        private static readonly IPAddress s_wrongIp = IPAddress.Parse(ConfigurationManager.AppSettings["DefaultIP"]);
        private readonly DeviceAction m_DeviceAction;
        private UdpClient m_udpClient;

        internal IpQueryingStrategy(DeviceAction deviceAction)
        {
            m_DeviceAction = deviceAction;
        }

        /// <summary>
        /// Closes any earlier client first, so only one socket is held, then binds to the host
        /// interface address on port 1 and returns the address the socket actually bound to.
        /// </summary>
        private IPAddress GetLocalAddress()
        {
            if (m_udpClient != null)
            {
                m_udpClient.Close();
            }

            m_udpClient = new UdpClient(m_DeviceAction.EthernetInterface.HostAddress.GetIpAddress().ToString(), 1);
            return ((IPEndPoint)m_udpClient.Client.LocalEndPoint).Address;
        }

        private byte[] GetMACAddressInBytes()
        {
            // Starts from the MAC stored in the communication settings and replaces it with the
            // value read back from the device only when that read succeeds.
            var macAddressProperty = m_DeviceAction.Device.ParameterSetProperties.Get("MACAddress").GetShadow<IDeviceProperty>();
            macAddressProperty.SetValueRaw(m_DeviceAction.Device.Handle.Communication.Tcp.MacAddress);
            byte[] MACAddress = macAddressProperty.Value.ToMACAddress();
            ushort[] data;

            if (m_DeviceAction.ReceiveFromDevice(macAddressProperty, out data))
            {
                macAddressProperty.TransportValue = data;
                MACAddress = macAddressProperty.Value.ToMACAddress();
            }

            return MACAddress;
        }

        private IpLessResult GetIpLessResult()
        {
            IpLessResult ipLessResult = null;
            var macBytes = GetMACAddressInBytes();
            bool networkBroken = false;
            int networkBrokenCount = 0;
            bool notFound = false;
            int notFoundCount = 0;

            // Pauses 500 ms before each retry. The loop ends after 5 rounds with no answer, after
            // 20 rounds with the default address, or at the first answer with any other address.
            // For example, three empty replies followed by a default-address reply give
            // notFoundCount 3 and networkBrokenCount 1, so the loop runs again.
            do
            {
                if (networkBrokenCount > 0 || notFoundCount > 0)
                {
                    Thread.Sleep(500);
                }

                m_DeviceAction.DoInMainThread(() =>
                {
                    // A new socket is bound for every attempt because GetLocalAddress runs inside
                    // each query.
                    ipLessResult = IpLessSearchController.QueryDevice(GetLocalAddress(), macBytes, null, null, null,
                        5000);
                });

                if (ipLessResult.Response == null)
                {
                    notFound = true;
                    notFoundCount++;
                }
                else
                {
                    notFound = false;

                    if (ipLessResult.Response.IpAddress.Equals(s_wrongIp))
                    {
                        networkBroken = true;
                        networkBrokenCount++;
                    }
                    else
                    {
                        networkBroken = false;
                    }
                }
            } while ((networkBrokenCount < 20) && notFoundCount < 5 && (notFound || networkBroken));

            return ipLessResult;
        }

        internal bool TryGetIpWithIpLessSearch(out IPAddress ipAddress)
        {
            ipAddress = null;
            var ipLessQueryResponse = GetIpLessResult().Response;

            if (ipLessQueryResponse == null)
            {
                m_DeviceAction.Status.SetError<DeviceActionError.NetworkBrokenError>();
                return false;
            }

            if (TypeId.FromMlfb(ipLessQueryResponse.OrderNumber.Trim()) == m_DeviceAction.Device.Handle.TypeId)
            {
                // A missing or default address returns false without setting any error status.
                if (ipLessQueryResponse.IpAddress == null || ipLessQueryResponse.IpAddress.Equals(s_wrongIp))
                {
                    return false;
                }

                // A differing address sets the mismatch error but still returns true, so the
                // caller gets both the online address and the error.
                if (
                    !Equals(m_DeviceAction.Device.Handle.Communication.Tcp.HostAddress.GetIpAddress(),
                        ipLessQueryResponse.IpAddress))
                {
                    m_DeviceAction.Status.SetError<DeviceActionError.IPAddressDoesNotMatchError>();
                    ((DeviceActionError.IPAddressDoesNotMatchError)m_DeviceAction.Status.Error).OnlineIPAddress = ipLessQueryResponse.IpAddress.ToString();
                }

                ipAddress = ipLessQueryResponse.IpAddress;
                return true;
            }

            m_DeviceAction.Status.SetError<DeviceActionError.DeviceChangedError>();
            return false;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Closing the client and clearing the field makes repeated calls harmless; the disposing
        /// flag is not consulted.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (m_udpClient != null)
            {
                m_udpClient.Close();
                m_udpClient = null;
            }
        }
    }
}
