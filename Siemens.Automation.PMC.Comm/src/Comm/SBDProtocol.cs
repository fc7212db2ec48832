/*
 * Frames SBD packets with an inverted additive checksum instead of a CRC; IsValid repeats that sum
 * over a received record.
 */
using Siemens.Automation.PMC.Comm;
using System;

namespace Siemens.Automation.PMC.Comm
{
    [Serializable]
    public class SBDProtocol : Protocol
    {
        public SBDProtocol(Port P)
            : base(P)
        {
        }
        new public void SendPacket(SBDPacket Pkt, LLICallback CB, object CBP, object CBP2, string Name)
        {
            ValidPacket v = new ValidPacket();
            // The frame is laid out as sync, Addr, MsgT, Len, Len data bytes and one checksum
            // byte.
            v.Byte = new byte[Pkt.Len + 5];    //packet len including sync and crc
            SEAbusConfig C = (SEAbusConfig)this.P.Config;

            v.Byte[0] = C.Sync;
            v.Byte[1] = Pkt.Addr;
            v.Byte[2] = Pkt.MsgT;
            v.Byte[3] = Pkt.Len;
            v.CallBack = CB;
            v.CallBackParm = CBP;
            v.CallBackParm2 = CBP2;
            IsPktValid IsV = new IsPktValid(IsValid);
            v.IsValid = IsV;
            v.Name = Pkt.Name;
            for (int i = 0; i < Pkt.Len; ++i)
            {
                v.Byte[4 + i] = Pkt.Data[i];
            }
            byte sum = 0;
            // Bytes 1 through Len + 3 are summed in a wrapping byte, which leaves out sync, and
            // the sum is then inverted. Example: Addr 1, MsgT 2, Len 1 and data 3 sum to 7, giving
            // checksum 0xF8.
            for (int i = 1; i <= (Pkt.Len + 3); ++i)
            {
                sum += v.Byte[i];
            }
            v.Byte[4 + Pkt.Len] = (byte)(sum ^ 0xFF);
            v.Response = Pkt.Response;

            if (Pkt.Addr == 0xff)     // SN bus broadcast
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
            // The byte cast and byte accumulator keep the sum modulo 256. Data[Len] must equal its
            // inverse, so Data needs Len + 1 bytes.
            byte sum = (byte)( Pkt.DevT + Pkt.MsgT + Pkt.Len);
            for (int i = 0; i < Pkt.Len; ++i)
            {
                sum += Pkt.Data[i];
            }
            if (Pkt.Data[Pkt.Len] != (0xFF ^ sum))
            {
                return false;
            }
            return true;
        }
    }
}
