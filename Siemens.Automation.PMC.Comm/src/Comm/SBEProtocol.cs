/*
 * Frames SBE packets that carry a 16-bit address and an inverted additive checksum; IsValid
 * recomputes that checksum for received records.
 */
using Siemens.Automation.PMC.Comm;
using System;

namespace Siemens.Automation.PMC.Comm
{
    [Serializable]
    public class SBEProtocol : Protocol
    {
        public SBEProtocol(Port P)
            : base(P)
        {
        }
        new public void SendPacket(SBEPacket Pkt, LLICallback CB, object CBP, object CBP2, string Name)
        {
            ValidPacket v = new ValidPacket();
            // The layout is sync, DevT, MsgT, length (Len + 4), two 'A' bytes, Addr low byte then
            // high byte, data from index 8 and a checksum at 8 + Len. For Len 2 the frame is 11
            // bytes with the checksum at 10.
            v.Byte = new byte[Pkt.Len + 9];    //packet len including sync and crc
            SEAbusConfig C = (SEAbusConfig)this.P.Config;

            v.Byte[0] = C.Sync;
            v.Byte[1] = Pkt.DevT;
            v.Byte[2] = Pkt.MsgT;
            v.Byte[3] = (byte)(Pkt.Len + 4);
            v.Byte[4] = (byte)('A');
            v.Byte[5] = (byte)('A');
            v.Byte[6] = (byte)(Pkt.Addr % 256);
            v.Byte[7] = (byte)(Pkt.Addr / 256);
            
            v.CallBack = CB;
            v.CallBackParm = CBP;
            v.CallBackParm2 = CBP2;
            IsPktValid IsV = new IsPktValid(IsValid);
            v.IsValid = IsV;
            v.Name = Pkt.Name;
            for (int i = 0; i < Pkt.Len; ++i)
            {
                v.Byte[8 + i] = Pkt.Data[i];
            }
            byte sum = 0;
            // This sum runs from index 1 through index Len + 7, covering the header and all data
            // bytes.
            for (int i = 1; i <= (Pkt.Len + 7); ++i)
            {
                sum += v.Byte[i];
            }
            // The sum leaves out the sync byte and is inverted by XOR with 0xFF.
            v.Byte[8 + Pkt.Len] = (byte)(sum ^ 0xFF);
            v.Response = Pkt.Response;

            if (Pkt.DevT == 0xFF)
            {
                v.Response = false;
            }

            // The broadcast check compares the full 16-bit address, and a DevT of 0xFF also clears
            // Response.
            if (Pkt.Addr == 0xFFFF)     // SN bus broadcast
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
            // Sums DevT, MsgT, Len and the Len data bytes modulo 256 and expects Data[Len] to be
            // the inverse.
            byte sum = (byte)(Pkt.DevT + Pkt.MsgT + Pkt.Len);
            for (int i = 0; i < Pkt.Len; ++i)
            {
                sum += Pkt.Data[i];
            }
            if (Pkt.Data[Pkt.Len] != (255 ^ sum))
            {
                return false;
            }
            return true;
        }
    }
}
