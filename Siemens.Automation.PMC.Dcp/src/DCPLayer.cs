using System;
using System.Collections.Generic;
using System.Linq;
using PcapDotNet.Packets;
using PcapDotNet.Packets.Ethernet;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Protocols.Dcp {
    public class DcpLayer : Layer, IEthernetNextLayer {
        // Aktuell wird so gut wie nichts für eine generische Implementierung gemacht - stattdessen habe ich eine Lösung geschrieben, wie eine DCP Nachricht verschickt
        // wird und das Ergebnis ausgewertet wird
        private readonly byte[] m_Bytes;

        private readonly List<DcpLayerBlock> m_Blocks = new List<DcpLayerBlock>();

        public DcpLayer()
            : this(new byte[0x0c]) {
            FrameID = FrameID.ResetFactorySetting;
            ServiceID = ServiceID.ServiceIDIdentify;
            ServiceType = ServiceType.ServiceTypeRequest;
            XID = 0x0001;
            ResponseDelay = 0x0001;
            DCPDataLength = 0x0000;
        }

        private DcpLayer(byte[] bytes) {
            m_Bytes = bytes;
            var offset = 0x0C;
            while (offset < m_Bytes.Length) {
                var item = DcpLayerBlock.FromBytes(bytes, offset);
                if (item != null) {
                    m_Blocks.Add(item);
                    offset += item.GetLength();
                }
            }
        }

        public static DcpLayer FromPacketBuffer(IEnumerable<byte> bytes) {
            return FromBytes(bytes.Skip(0x0e)); // 6 mac addresses and 2 bytes Ethernet Type
        }

        public static DcpLayer FromBytes(IEnumerable<byte> bytes) {
            return new DcpLayer(bytes.ToArray());
        }

        public override int Length {
            get { return 0x0c + DCPDataLength;  }
        }

        public FrameID FrameID {
            get { return (FrameID)m_Bytes.ToUInt16(0); }
            set { Array.Copy(BigEndianConverter.GetBytes((ushort)value).ToArray(), 0, m_Bytes, 0, 0x02); }
        }

        public ServiceID ServiceID {
            get { return (ServiceID) m_Bytes[0x02]; }
            set { m_Bytes[0x02] = (byte) value; }
        }

        public ServiceType ServiceType {
            get { return (ServiceType) m_Bytes[0x03]; }
            set { m_Bytes[0x03] = (byte) value; }
        }

        public uint XID {
            get { return m_Bytes.ToUInt32(0x04); }
            set { Array.Copy(BigEndianConverter.GetBytes(value).ToArray(), 0, m_Bytes, 0x04, 0x04); }
        }

        public UInt16 ResponseDelay {
            get { return m_Bytes.ToUInt16(0x08); }
            set { Array.Copy(BigEndianConverter.GetBytes(value).ToArray(), 0, m_Bytes, 0x08, 0x02); }
        }

        public UInt16 DCPDataLength {
            get { return m_Bytes.ToUInt16(0x0A); }
            set { Array.Copy(BigEndianConverter.GetBytes(value).ToArray(), 0, m_Bytes, 0x0A, 0x02); }
        }

        public IList<DcpLayerBlock> Block {
            get { return m_Blocks; }
        }

        public override void Write(byte[] buffer, int offset, int payloadLength, ILayer previousLayer, ILayer nextLayer) {
            var buildOffset = offset;
            buffer.Write(ref buildOffset, (ushort) FrameID, Endianity.Big);
            buffer.Write(ref buildOffset, (byte) ServiceID);
            buffer.Write(ref buildOffset, (byte) ServiceType);
            buffer.Write(ref buildOffset, XID, Endianity.Big);
            buffer.Write(ref buildOffset, ResponseDelay, Endianity.Big);
            var dcpDataLength = DCPDataLength;
            buffer.Write(ref buildOffset, dcpDataLength, Endianity.Big);
            if (dcpDataLength > 0) {
                foreach (var block in Block) {
                    buffer.Write(ref buildOffset, block.GetBinary());
                }
            }
        }

        public override bool Equals(Layer other) {
            return false; // not needed
        }

        EthernetType IEthernetNextLayer.PreviousLayerEtherType {
            get {return (EthernetType) 0x8892; } // ether type = 0x8892
        }

        MacAddress? IEthernetNextLayer.PreviousLayerDefaultDestination {
            get {return new MacAddress("01:0E:CF:00:00:00"); } // layer2 destination address
        }

        public void AddBlockNameOfStation(string nameOfStation) {
            Block.Add(new DcpLayerBlockDeviceNameOfStation(nameOfStation));
            UpdateDCPDataLength();
        }

        private void UpdateDCPDataLength() {
            DCPDataLength = (UInt16)Block.Aggregate(0, (c, x) => {
                return c + x.GetLength();
            });
        }
    }
}
