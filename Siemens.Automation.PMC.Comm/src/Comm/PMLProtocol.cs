/*
 * Frames PML packets with a fixed leader and a CRC for the port's transmit queue. IsValid,
 * attached to each frame as its validity delegate, recomputes that CRC over a received record.
 */
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Comm
{
    [System.Serializable]
    public class PMLProtocol : Protocol
    {
        public PMLProtocol(Port P)
            : base(P)
        {
        }
        new public void SendPacket(PMLPacket Pkt, LLICallback CB, object CBP, object CBP2, string Name)
        {
            ValidPacket v = new ValidPacket();
            // For Len 3 the frame is 12 bytes: byte 3 holds 7, MsgT sits at 6, data at 7 to 9 and
            // the CRC at 10 and 11.
            v.Byte = new byte[Pkt.Len + 4 + 5];    //packet len including crc + 5 byte for leader-prof-reserv-length
            v.Byte[0] = 0x14;
            v.Byte[1] = 0xb7;
            v.Byte[2] = 0x00;
            v.Byte[3] = (byte)(Pkt.Len + 4);
            v.Byte[4] = 0x00;
            v.Byte[5] = Pkt.Addr;
            v.Byte[6] = Pkt.MsgT;
            v.CallBack = CB;
            v.CallBackParm = CBP;
            v.CallBackParm2 = CBP2;
            IsPktValid IsV = new IsPktValid(IsValid);
            v.IsValid = IsV;
            v.Name = Pkt.Name;
            for (int i = 0; i < Pkt.Len; ++i)
            {
                v.Byte[2 + i + 5] = Pkt.Data[i];
            }
            ushort uCrc;
            // The CRC spans index 2 through the last data byte, Len + 5 bytes in all, and is
            // stored low byte first.
            uCrc = Crc16(v.Byte, 2, 5 + Pkt.Len);
            v.Byte[2 + Pkt.Len + 5] = (byte)(uCrc % 256);
            v.Byte[2 + Pkt.Len + 1 + 5] = (byte)(uCrc / 256);
            v.Response = Pkt.Response;

            if (Pkt.Addr == 0x00)     // DP bus broadcast
            {
                v.Response = false;  // ignore response for broadcast
            }
            v.PortType = this.P.PortType;
            //added to write device type in case of Diagnosis
            v.DeviceType = Pkt.DeviceType;
            v.DeviceTypeName = Name;
            this.P.TxPktQ.Enqueue(v);
        }
        public override bool IsValid(RawPacket Pkt)
        {
            if (Pkt.Len == 0)
            {
                return false;
            }
            byte[] B = new byte[256 + 4];
            B[0] = Pkt.DevT;
            B[1] = Pkt.MsgT;
            B[2] = (byte)Pkt.Len;
            for (int i = 0; i < Pkt.Len - 1; ++i)
            {
                B[3 + i] = Pkt.Data[i];
            }
            //Since we are 1 byte later, we want to check crcof length+data, so all is decremented by 1
            if (Crc16(B, 1, Pkt.Len + 1) != (ushort)(Pkt.Data[Pkt.Len - 1] + (Pkt.Data[Pkt.Len] * 256)))
            {
                return false;
            }            
            return true;
        }
    }
}
