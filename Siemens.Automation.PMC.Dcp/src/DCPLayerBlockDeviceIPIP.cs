using System.Linq;
using System.Net;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Protocols.Dcp {
    public class DcpLayerBlockDeviceIPIP : DcpLayerBlock {
        public BlockOptionIPOptionSubOption SubOption {
            get { return (BlockOptionIPOptionSubOption) SuboptionValue; }
        }

        public ushort BlockInfo {
            get { return GetBinary().ToUInt16(0x04); }
        }

        public IPAddress IpAddress {
            get { return new IPAddress(GetBinary().Skip(0x06).Take(0x04).ToArray()); }
        }

        public IPAddress SubnetMask {
            get { return new IPAddress(GetBinary().Skip(0x0A).Take(0x04).ToArray()); }
        }

        public IPAddress StandardGateway {
            get { return new IPAddress(GetBinary().Skip(0x0E).Take(0x04).ToArray()); }
        }

        public DcpLayerBlockDeviceIPIP(byte[] bytes) : base(bytes) { }
    }
}
