using PcapDotNet.Core;
using PcapDotNet.Core.Extensions;

namespace Siemens.Automation.PMC.Protocols.Dcp {
    public class PcapDotNetLivePacketDeviceImpl : IPcapDotNetLivePacketDevice {
        private readonly LivePacketDevice m_LivePacketDevice;

        public PcapDotNetLivePacketDeviceImpl(LivePacketDevice livePacketDevice) {
            m_LivePacketDevice = livePacketDevice;
        }

        object IPcapDotNetLivePacketDevice.Get() {
            return m_LivePacketDevice;
        }

        public IPcapDotNetNetworkInterface GetNetworkInterface() {
            return new PcapDotNetNetworkInterfaceImpl(m_LivePacketDevice.GetNetworkInterface());
        }
    }
}
