/*
 * Frames SBI packets with a one-byte address and an inverted additive checksum; IsValid repeats
 * that sum for received records.
 */
using Siemens.Automation.PMC.Comm;
using System;

namespace Siemens.Automation.PMC.Comm
{
    [Serializable]
    public class SBIProtocol : Protocol
    {
        public SBIProtocol(Port P)
            : base(P)
        {
        }
        new public void SendPacket(SBIPacket Pkt, LLICallback CB, object CBP, object CBP2, string Name)
        {
            ValidPacket v = new ValidPacket();
            // The layout is sync, DevT, MsgT, length (Len + 1), Addr, Len data bytes and one
            // checksum byte.
            v.Byte = new byte[Pkt.Len + 6];    //packet len including sync and crc
            SEAbusConfig C = (SEAbusConfig)this.P.Config;

            v.Byte[0] = C.Sync;
            v.Byte[1] = Pkt.DevT;
            v.Byte[2] = Pkt.MsgT;
            v.Byte[3] = (byte)(Pkt.Len + 1);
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
            byte sum = 0;
            // The loop stops below Len + 5, so it sums indexes 1 to Len + 4, which is everything
            // but sync and the checksum itself. For Len 4 the frame is 10 bytes, bytes 1 to 8 are
            // summed and the checksum lands at 9.
            for (int i = 1; i < (Pkt.Len + 5); ++i)
            {
                sum += v.Byte[i];
            }
            v.Byte[5 + Pkt.Len] = (byte)(sum ^ 0xff);
            v.Response = Pkt.Response;

            if (Pkt.DevT == 0xff)
            {
                v.Response = false;
            }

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
            // Data[Len] must equal 0xff XOR the byte sum of DevT, MsgT, Len and the Len data
            // bytes.
            byte sum = (byte)(Pkt.DevT + Pkt.MsgT + Pkt.Len);
            for (int i = 0; i < Pkt.Len; ++i)
            {
                sum += Pkt.Data[i];
            }
            if (Pkt.Data[Pkt.Len] != (0xff ^ sum))
            {
                return false;
            }
            return true;
        }
    }
}
