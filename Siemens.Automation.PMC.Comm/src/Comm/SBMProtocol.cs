using Siemens.Automation.PMC.Comm;
using System;

namespace Siemens.Automation.PMC.Comm
{
    [Serializable]
    public class SBMProtocol : Protocol
    {
        public SBMProtocol(Port P)
            : base(P)
        {
        }
        /// <summary>
        /// Frame layout: sync, DevT, MsgT, Len+3, MTAddr, MTPort, MTPktN, data, then the checksum.
        /// </summary>
        new public void SendPacket(SBMPacket Pkt, LLICallback CB, object CBP, object CBP2, string Name)
        {
            ValidPacket v = new ValidPacket();
            v.Byte = new byte[Pkt.Len + 9];    //packet len including sync and crc
            SEAbusConfig C = (SEAbusConfig)this.P.Config;

            v.Byte[0] = C.Sync;
            v.Byte[1] = Pkt.DevT;
            v.Byte[2] = Pkt.MsgT;
            v.Byte[3] = (byte)(Pkt.Len + 3);
            v.Byte[4] = Pkt.MTAddr;
            v.Byte[5] = Pkt.MTPort;
            v.Byte[6] = Pkt.MTPktN;/*I don't know why I had to do this, but it is something the HW takes for read, so I have to make it like it*/
            
            v.CallBack = CB;
            v.CallBackParm = CBP;
            v.CallBackParm2 = CBP2;
            IsPktValid IsV = new IsPktValid(IsValid); ;
            v.IsValid = IsV;
            v.Name = Pkt.Name;
            for (int i = 0; i < Pkt.Len; ++i)
            {
                v.Byte[7 + i] = Pkt.Data[i];
            }
            byte sum = 0;
            // The bound comes from the length byte: Len + 3 + 3 reaches the last data byte at 6 +
            // Len. If Len + 3 overflows the byte, the sum is cut short.
            for (int i = 1; i <= (v.Byte[3] + 3); ++i)
            {
                sum += v.Byte[i];
            }
            v.Byte[7 + Pkt.Len] = (byte)(sum ^ 0xff);
            v.Response = Pkt.Response;

            if (Pkt.DevT == 0xff)
            {
                v.Response = false;
            }

            // Broadcast is keyed on MTAddr, since this frame has no separate Addr byte.
            if (Pkt.MTAddr == 0xff)     // SN bus broadcast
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
            byte sum = (byte)(Pkt.DevT +  Pkt.MsgT + Pkt.Len);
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
