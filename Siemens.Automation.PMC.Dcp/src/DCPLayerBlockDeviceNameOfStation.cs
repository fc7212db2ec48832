using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Protocols.Dcp {
    public class DcpLayerBlockDeviceNameOfStation : DcpLayerBlock {
        public BlockOptionDevicePropertiesSubOption Suboption {
            get { return (BlockOptionDevicePropertiesSubOption) SuboptionValue; }
        }

        public string NameOfStation {
            get { return Encoding.ASCII.GetString(GetBinary().Skip(0x04).Take(DCPBlockLength).ToArray()); }
        }

        public DcpLayerBlockDeviceNameOfStation(byte[] bytes) : base(bytes) { }

        public DcpLayerBlockDeviceNameOfStation(string nameOfStation) : base(GetBinary(nameOfStation).ToArray()) { }

        private static IEnumerable<byte> GetBinary(string nameOfStation) {
            IEnumerable<byte> result = new byte[] {0x02, 0x02}; // DeviceProperty, NameOfStation
            result = result.Concat(BigEndianConverter.GetBytes(((ushort)nameOfStation.Length)));
            result = result.Concat(Encoding.ASCII.GetBytes(nameOfStation.ToLower(CultureInfo.InvariantCulture)));
            if ((result.Count() % 2) == 1) {
                result = result.Concat(new byte[1]);
            }
            return result;
        }
    }
}
