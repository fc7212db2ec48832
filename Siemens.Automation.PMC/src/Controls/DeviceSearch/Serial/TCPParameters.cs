/*
 * Holds the IP address, port, serial protocol and host device name for a search over TCP, settable
 * only through the constructors. The shared Empty instance marks that no search is running.
 */
using System.Net;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    public class TcpParameters
    {
        /// <summary>
        /// empty parameters when no search is running or after stop search
        /// </summary>
        public static TcpParameters Empty { get; } = new TcpParameters();

        public IPAddress Address { get; private set; }

        public int Port { get; private set; }

        public SerialProtocolType Protocol { get; private set; }

        public string HostDeviceName { get; private set; }

        /// <summary>
        /// Used only for Empty. HostDeviceName stays null here, while the public constructor
        /// defaults it to an empty string.
        /// </summary>
        private TcpParameters()
        {
            // Runs during type initialization. A missing or malformed DefaultIP setting makes
            // Parse throw, so the type cannot be used.
            Address = IPAddress.Parse(
                System.Configuration.ConfigurationManager.AppSettings["DefaultIP"]);
            Port = 0;
            Protocol = SerialProtocolType.ModbusRTU;
        }

        public TcpParameters(IPAddress address, int port, SerialProtocolType protocol, string hostDeviceName = "")
        {
            Address = address;
            Port = port;
            Protocol = protocol;
            HostDeviceName = hostDeviceName;
        }
    }
}
