/*
 * Frames SBP packets with two checks: a CRC followed by an inverted sync byte, and then a plain
 * additive sum. IsValid verifies each of these parts of a received record in turn. The sync byte
 * comes from the port's SEAbusConfig.
 */
using Siemens.Automation.PMC.Comm;
using System;

namespace Siemens.Automation.PMC.Comm
{
    [Serializable]
    public class SBPProtocol : Protocol
    {
        public SBPProtocol(Port P)
            : base(P)
        {
        }
        new public void SendPacket(SBPPacket Pkt, LLICallback CB, object CBP, object CBP2, string Name)
        {
            ValidPacket v = new ValidPacket();
            // The layout is sync, DevT, MsgT, length (Len + 4), Addr, data from index 5, CRC at
            // Len + 5 and Len + 6, inverted sync at Len + 7 and the sum at Len + 8.
            v.Byte = new byte[Pkt.Len + 9];    //packet len including sync and crc
            SEAbusConfig C = (SEAbusConfig)this.P.Config;

            v.Byte[0] = C.Sync;
            v.Byte[1] = Pkt.DevT;
            v.Byte[2] = Pkt.MsgT;
            v.Byte[3] = (byte)(Pkt.Len + 4);
            v.Byte[4] = Pkt.Addr;
            v.CallBack = CB;
            v.CallBackParm = CBP;
            v.CallBackParm2 = CBP2;
            IsPktValid IsV = new IsPktValid(IsValid);
            v.IsValid = IsV;
            v.Name = Pkt.Name;
            for (int i = 0; i < Pkt.Len; ++i)
            {
                v.Byte[5 + i] = Pkt.Data[i];
            }
            ushort uCrc;
            uCrc = Crc16(v.Byte, 1, Pkt.Len + 4);
            v.Byte[5 + Pkt.Len] = (byte)(uCrc % 256);
            v.Byte[6 + Pkt.Len] = (byte)(uCrc / 256);
            v.Byte[7 + Pkt.Len] = (byte)(0xff ^ C.Sync);
            byte sum = 0;
            // This sum is not inverted and covers indexes 1 to Len + 7, so it includes the CRC and
            // the inverted sync byte.
            for (int i = 1; i < (Pkt.Len + 8); ++i)
            {
                sum += v.Byte[i];
            }
            v.Byte[8 + Pkt.Len] = sum;
            v.Response = Pkt.Response;

            if (Pkt.DevT == 0xff)
            {
                v.Response = false;
            }

            if (Pkt.Addr == 0xff)     // SN bus broadcast
            {
                // One broadcast form keeps Response true. Short-circuiting makes sure Len is 0x0D
                // before Data[1] is read.
                if (Pkt.DevT == 0xF5 && Pkt.MsgT == 0x00 && Pkt.Len == 0x0D && Pkt.Data[1] == 0x8F)
                {
                    v.Response = true;  // Response for broadcast
                }
                else
                {
                    v.Response = false;  // ignore response for broadcast
                }   
                
            }
            v.PortType = this.P.PortType;
            //added to write device type in case of Diagnosis
            v.DeviceType = Pkt.DeviceType;
            v.DeviceTypeName = Name;
            this.P.TxPktQ.Enqueue(v);
        }
        public override bool IsValid(RawPacket Pkt)
        {
            // In the received record Len counts the data, the two CRC bytes and the inverted sync
            // byte, with the sum at Data[Len]. For Len 5, data is Data[0] and Data[1], the CRC is
            // Data[2] and Data[3], the inverted sync is Data[4] and the sum is Data[5]. Fewer than
            // three bytes cannot hold this trailer.
            if (Pkt.Len < 3)
            {
                return false;
            }
            if (Pkt.Data[Pkt.Len - 1] != (byte)(0xFF ^ Pkt.Sync))
            {
                return false;
            }
            byte[] B = new byte[256 + 4];
            B[0] = Pkt.DevT;
            B[1] = Pkt.MsgT;            
            B[2] = (byte)Pkt.Len;
            for( int i = 0 ; i<Pkt.Len - 3 ; ++i)
            {
                B[3 + i] = Pkt.Data[i];
            }
            if (Crc16(B, Pkt.Len)!= (ushort)(Pkt.Data[Pkt.Len - 3] + (Pkt.Data[Pkt.Len - 2] * 256)))
            {
                return false;
            }

            byte sum = (byte)(Pkt.DevT + Pkt.MsgT + Pkt.Len);
            for (int i = 0; i < Pkt.Len; ++i)
            {
                sum += Pkt.Data[i];
                    
            }
            if (Pkt.Data[Pkt.Len] != sum)
            {
                return false;
            }
            return true;
        }
    }
}
