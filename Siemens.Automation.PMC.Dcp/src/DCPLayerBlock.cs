using System.Linq;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Protocols.Dcp {
    public enum BlockOption : byte {
        Reserved0 = 0x00,
        IP = 0x01,
        DeviceProperties = 0x02,
        DHCP = 0x03,
        Reserved4 = 0x04,
        Control = 0x05,
        DeviceInitiative = 0x06,
        AllSelector = 0xFF
    }

    public enum BlockOptionIPOptionSubOption : byte {
        MACAddress = 0x01,
        IPParameter = 0x02,
        FullIPSuite = 0x03
    }

    public enum BlockOptionDevicePropertiesSubOption : byte {
        ManufacturerSpecific = 0x01,
        NameOfStation = 0x02,
        DeviceID = 0x03,
        Device = 0x04,
        DeviceOptions = 0x05
    }

    public class DcpLayerBlock {
        private readonly byte[] m_Bytes;

        public BlockOption Option {
            get { return (BlockOption) m_Bytes[0x00]; }
        }

        public byte SuboptionValue {
            get { return m_Bytes[0x01]; }
        }

        public ushort DCPBlockLength {
            get { return m_Bytes.ToUInt16(0x02); }
        }

        protected DcpLayerBlock(byte[] bytes) {
            m_Bytes = bytes;
        }

        public static DcpLayerBlock FromBytes(byte[] bytes, int offset = 0) {
            var option = GetBlockOption(bytes, offset);
            var subOption = GetSubOption(bytes, offset);
            switch (option) {
                case BlockOption.IP:
                switch ((BlockOptionIPOptionSubOption) subOption) {
                    case BlockOptionIPOptionSubOption.IPParameter:
                        return new DcpLayerBlockDeviceIPIP(GetBlock(bytes, offset));
                }
                break;

                case BlockOption.DeviceProperties:
                switch ((BlockOptionDevicePropertiesSubOption) subOption) {
                    case BlockOptionDevicePropertiesSubOption.NameOfStation:
                        return new DcpLayerBlockDeviceNameOfStation(GetBlock(bytes, offset));
                }
                break;
            }
            return new DcpLayerBlock(GetBlock(bytes, offset));
        }

        private static byte[] GetBlock(byte[] bytes, int offset) {
            var length = bytes.ToUInt16(offset + 2);
            if (length % 2 == 1) length++;
            return bytes.Skip(offset).Take(4 + length).ToArray();
        }

        private static byte GetSubOption(byte[] bytes, int offset) {
            return bytes[offset + 0x01];
        }

        private static BlockOption GetBlockOption(byte[] bytes, int offset) {
            return (BlockOption)bytes[offset + 0x00];
        }

        public int GetLength() {
            return GetBinary().Length;
        }

        public byte[] GetBinary() {
            return m_Bytes;
        }
    }
}
