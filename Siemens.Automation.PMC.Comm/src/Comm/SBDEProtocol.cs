/*
 * Frames SBDE packets behind the sync byte taken from the port's SEAbusConfig and protects them
 * with a CRC that includes that sync byte. IsValid checks received records the same way. Casting
 * P.Config throws InvalidCastException if the port holds another configuration type.
 */
using Siemens.Automation.PMC.Comm;
using System;

namespace Siemens.Automation.PMC.Comm
{
    [Serializable]
    public class SBDEProtocol : Protocol
    {
        public SBDEProtocol(Port P)
            : base(P)
        {
        }
        new public void SendPacket(SBDEPacket Pkt, LLICallback CB, object CBP, object CBP2, string Name)
        {
            ValidPacket v = new ValidPacket();
            // The header is six bytes (sync, DevT, SeqNum, length, Addr, MsgT), followed by Len
            // data bytes and two CRC bytes; the length byte is Len + 3.
            v.Byte = new byte[Pkt.Len + 8];    //packet len including sync and crc
            SEAbusConfig C = (SEAbusConfig)this.P.Config;

            v.Byte[0] = C.Sync;
            v.Byte[1] = Pkt.DevT;
            v.Byte[2] = Pkt.SeqNum;
            v.Byte[3] = (byte)(Pkt.Len + 3);
            v.Byte[4] = Pkt.Addr;
            v.CallBack = CB;
            v.CallBackParm = CBP;
            v.CallBackParm2 = CBP2;
            IsPktValid IsV = new IsPktValid(IsValid);
            v.IsValid = IsV;
            v.Name = Pkt.Name;
            v.Byte[5] = Pkt.MsgT;
            for (int i = 0; i < Pkt.Len; ++i)
            {
                v.Byte[6 + i] = Pkt.Data[i];
            }
            ushort uCrc;
            // Unlike PML and SBP, the CRC starts at index 0, so the sync byte is included. It
            // covers Len + 6 bytes and is stored low byte first.
            uCrc = Crc16(v.Byte, 0, Pkt.Len + 6);
            v.Byte[6 + Pkt.Len] = (byte)(uCrc % 256);
            v.Byte[7 + Pkt.Len] = (byte)(uCrc / 256);
            v.Response = Pkt.Response;

            // Either a DevT or an Addr of 0xff clears Response, whatever the caller asked for.
            if (Pkt.DevT == 0xff)
            {
                v.Response = false;
            }

            if (Pkt.Addr == 0xff)     // DP bus broadcast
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
            B[0] = Pkt.Sync;
            B[1] = Pkt.DevT;
            B[2] = Pkt.MsgT;
            B[3] = (byte)Pkt.Len;
            if (Pkt.Len >= 1)
            {
                for (int i = 0; i < Pkt.Len - 1; ++i)
                {
                    B[4 + i] = Pkt.Data[i];
                }
            }
            // The buffer holds Sync, DevT, MsgT, the length and Len - 1 data bytes, Len + 3 bytes
            // in all, and every one of them is fed to the CRC.
            if (Crc16(B, Pkt.Len + 3) != (ushort)(Pkt.Data[Pkt.Len - 1] + (Pkt.Data[Pkt.Len] * 256)))
            {
                return false;
            }
            return true;
        }
    }
}
