using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Drivers
{
    /// <summary>
    /// Communication parameters of a found device: its IP settings and Ethernet address.
    /// </summary>
    [Serializable]
    public class DeviceCommunicationParameters
    {
        private byte[] ipAddress;
        private byte[] netmask;
        private byte[] gateway;
        private byte[] ethernetAddress;

        public byte[] IpAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

        public byte[] Netmask
        {
            get { return netmask; }
            set { netmask = value; }
        }

        public byte[] Gateway
        {
            get { return gateway; }
            set { gateway = value; }
        }

        public byte[] EthernetAddress
        {
            get { return ethernetAddress; }
            set { ethernetAddress = value; }
        }
    }
}
