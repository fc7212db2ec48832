using System.Net.NetworkInformation;

namespace Siemens.Automation.PMC.Protocols.Dcp {
    public class PcapDotNetNetworkInterfaceImpl : IPcapDotNetNetworkInterface {
        private readonly NetworkInterface m_NetworkInterface;

        public PcapDotNetNetworkInterfaceImpl(NetworkInterface networkInterface) {
            m_NetworkInterface = networkInterface;
        }

        string IPcapDotNetNetworkInterface.Description {
            get {
                if (m_NetworkInterface == null) return string.Empty;
                return m_NetworkInterface.Description;
            }
        }

        string IPcapDotNetNetworkInterface.Id {
            get {
                if (m_NetworkInterface == null) return string.Empty;
                return m_NetworkInterface.Id;
            }
        }
    }
}
