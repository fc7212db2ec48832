using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.DeviceSearch
{
    /// <summary>
    /// Wraps one broadcast UDP socket bound to the host address on port 17009; the constructor
    /// throws SocketException if that port cannot be bound after three tries.
    /// </summary>
    public class UdpClientAdapter : IUdpClientAdapter, IDisposable
    {
        public const int HostUdpPort = 17009;

        /// <summary>
        /// Where the requests go: the "IPlessAddress" setting (e.g. 127.0.0.1 for a device stand-in), else the broadcast address.
        /// </summary>
        public static IPAddress DestinationAddress { get; } = System.Configuration.ConfigurationManager.AppSettings["IPlessAddress"] != null
            ? IPAddress.Parse(System.Configuration.ConfigurationManager.AppSettings["IPlessAddress"]) : IPAddress.Broadcast;

        /// <summary>
        /// The lock is static, so every adapter instance serializes Send and ReceiveAndWait against
        /// each other, not just calls on the same socket.
        /// </summary>
        private static readonly object s_Locker = new object();

        private readonly IPEndPoint m_DestinationEndPoint;
        private UdpClient m_UdpClient;
        private readonly IPEndPoint m_PcEndPoint;
        public IPAddress HostIpAddress => m_PcEndPoint.Address;

        public int ReceiveTimeout
        {
            get
            {
                lock (s_Locker)
                {
                    if (m_UdpClient != null)
                    {
                        return m_UdpClient.Client.ReceiveTimeout;
                    }
                }

                // Returns 0 once the socket has been disposed, which makes ReceiveAndWait report
                // no wait and return null.
                return 0;
            }
        }

        public UdpClientAdapter(IPAddress hostIpAddress, int timeout)
        {
            // Requests go to the destination address on port 17008 while replies arrive on the local
            // port 17009.
            m_DestinationEndPoint = new IPEndPoint(DestinationAddress, 17008);
            m_PcEndPoint = new IPEndPoint(hostIpAddress, HostUdpPort);

            //Try 3 times to create a udpclient, because PAC can also access port 17009.
            const int tries = 3;
            for (var i = 0; i < tries && m_UdpClient == null; i++)
            {
                try
                {
                    m_UdpClient = new UdpClient(m_PcEndPoint) {EnableBroadcast = true, Client = {ReceiveTimeout = timeout}};
                }
                catch (SocketException)
                {
                    // Each failed bind waits 4 seconds, so a fully failing construction blocks
                    // about 12 seconds before throwing.
                    Thread.Sleep(4000);
                }
            }

            if (m_UdpClient == null)
            {
                throw new SocketException();
            }
        }

        public void Send(byte[] message)
        {
            lock (s_Locker)
            {
                if (m_UdpClient != null)
                {
                    m_UdpClient.Send(message, message.Length, m_DestinationEndPoint);
                }
            }
        }

        public byte[] ReceiveAndWait(out int consumedReceiveTimeoutMillisecs)
        {
            lock (s_Locker)
            {
                // Re-entering the static lock from the ReceiveTimeout getter is allowed because
                // Monitor locks are reentrant.
                var receiveTimeout = ReceiveTimeout;
                //Ein Call im FilterSearchForm's Thread, ein anderer im ProductSearch's Thread ...
                if (m_UdpClient != null)
                {
                    consumedReceiveTimeoutMillisecs = 0;
                    // Data already queued is returned at once without sleeping, and the consumed
                    // time stays 0.
                    if (m_UdpClient.Client.Available > 0)
                    {
                        IPEndPoint endPoint = null;
                        return m_UdpClient.Receive(ref endPoint);
                    }

                    // Polls in steps of a tenth of the timeout, at least 1 ms; for example a
                    // timeout of 1000 ms checks every 100 ms, up to 10 times.
                    var waitTime = receiveTimeout / 10 > 0 ? receiveTimeout / 10 : 1;
                    //Wir kommen nicht ganz auf den ReceiveTimeout, da unser Client auch noch irgendwann den Check vorbei ist
                    while (consumedReceiveTimeoutMillisecs < receiveTimeout)
                    {
                        Thread.Sleep(waitTime);
                        consumedReceiveTimeoutMillisecs += waitTime;
                        if (m_UdpClient.Client.Available > 0)
                        {
                            IPEndPoint endPoint = null;
                            return m_UdpClient.Receive(ref endPoint);
                        }
                    }
                }

                // Reached on timeout or after disposal; the caller is told the full timeout was
                // used and gets null.
                consumedReceiveTimeoutMillisecs = receiveTimeout;

                return null;
            }
        }

        public void Dispose()
        {
            // Guarded by the lock, so the socket is not closed while a Send or receive is using it.
            lock (s_Locker)
            {
                if (m_UdpClient != null)
                {
                    m_UdpClient.Close();
                    m_UdpClient = null;
                }
            }
        }
    }

    public class UdpClientAdapterFactory : IUdpClientAdapterFactory
    {
        public IUdpClientAdapter Create(IPAddress hostIpAddress, int timeout)
        {
            // A registered "IPLessMaster" adapter takes precedence; a new socket adapter is
            // created only when none is registered.
            var udpClient = DependencyLookup.Get("IPLessMaster") as IUdpClientAdapter;

            if (udpClient == null)
            {
                udpClient = new UdpClientAdapter(hostIpAddress, timeout);
            }

            return udpClient;
        }
    }
}
