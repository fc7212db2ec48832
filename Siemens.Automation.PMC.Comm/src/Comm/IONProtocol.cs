/*
 * Frames ION packets for a port's transmit queue and checks received ION records by CRC.
 * SendPacket writes one frame when Pkt.Len is at most 238. Otherwise it splits the data over
 * several frames, each with its own header and CRC, and enqueues them in order so that only the
 * last frame carries the caller's callback. IsValid is handed to every frame as its IsPktValid
 * delegate. It rebuilds the record's type, length and data in a buffer and recomputes the CRC.
 */
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Comm
{
    [System.Serializable]
    public class IONProtocol : Protocol
    {
        public IONProtocol(Port P)
            : base(P)
        {
        }
        new public void SendPacket(IONPacket Pkt, LLICallback CB, object CBP, object CBP2, string Name)
        {
            ValidPacket v = new ValidPacket();
            // Pkt.Len counts four bytes beyond the data: Len - 4 data bytes are copied, while Len
            // - 2 goes in the big-endian length field. For Len 20 the frame is 30 bytes, byte 3
            // holds 25, data fills indexes 12 to 27 and the CRC lands at 28 and 29.
            if (Pkt.Len <= 238)
            {
                v.Byte = new byte[Pkt.Len + 10];    //packet len including crc + 10 byte for leader-rsbus-control-sourcenode-destinode
                v.Byte[0] = 0x14;
                v.Byte[1] = 0xac;
                v.Byte[2] = Pkt.Ctl;
                v.Byte[3] = (byte)(Pkt.Len + 5);
                v.Byte[4] = (byte)(Pkt.SrcAddr % 256);
                v.Byte[5] = (byte)(Pkt.SrcAddr / 256);
                v.Byte[6] = (byte)(Pkt.Addr % 256);
                v.Byte[7] = (byte)(Pkt.Addr / 256);
                v.Byte[8] = 0x40;
                v.Byte[9] = 0x00;

                v.Byte[10] = (byte)((Pkt.Len - 2) / 256);
                v.Byte[11] = (byte)((Pkt.Len - 2) % 256);

                for (int i = 0; i < Pkt.Len - 4; ++i)
                {
                    v.Byte[i + 12] = Pkt.Data[i];
                }
                ushort uCrc;
                // The CRC runs from the control byte at index 2 through the last data byte at
                // index Len + 7, and it is stored low byte first right after it.
                uCrc = Crc16(v.Byte, 2, Pkt.Len + 6);
                v.Byte[12 + Pkt.Len - 4] = (byte)(uCrc % 256);
                v.Byte[13 + Pkt.Len - 4] = (byte)(uCrc / 256);
                v.CallBack = CB;
                v.CallBackParm = CBP;
                v.CallBackParm2 = CBP2;
                IsPktValid IsV = new IsPktValid(IsValid);
                v.IsValid = IsV;
                v.Name = Pkt.Name;
                v.Response = Pkt.Response;
                v.PortType = this.P.PortType;
                //added to write device type in case of Diagnosis
                v.DeviceType = Pkt.DeviceType;
                v.DeviceTypeName = Name;
                this.P.TxPktQ.Enqueue(v);
            }
            else
            {
                bool bfirst = true;                
                // Frame count is one first frame, plus one per further 240 bytes or part of them.
                // For Len 600: 1 + 597/240 = 3.
                int iPkts = 1 /*first packet*/ + ((Pkt.Len - 3) / 240); //further packets, the last of which has the master address value
                int iDestIndex =0;
                // Each pass copies one frame's data, advances iDestIndex by that count and shrinks
                // Pkt.Len by it, so the loop ends once only the four non-data counts remain. For
                // Len 600 it copies 238 bytes, then 240, then 118, which leaves Len at 4.
                while (Pkt.Len > 4)
                {
                    ValidPacket vNew = new ValidPacket();
                    int iValidPktLen = 0;
                    // First packet length is different from the other packets. First packet has Pkt.Len + 12; others have + 10
                    if (bfirst)
                    {
                        iValidPktLen = 264 - 10;
                        
                    }
                    else
                    {
                        if (Pkt.Len - 4 < 240)  //The last Packet is less than 240
                        {
                            iValidPktLen = Pkt.Len - 4 + 10 + 3 /*CRC Data Ctl LenHB LenLB src-srcHB dest-destHB and then data then CRC*/;
                        }
                        else
                        {
                            iValidPktLen = 264 - 11;     // Data will max be 243 - Leader(3), Src-Dest(4),Len(4) = 10
                        }
                    }
                    byte[] bData = new byte[iValidPktLen - 1];   //For CRC we will prepare the Packet little differently from others
                    bData[0] = 0x14;
                    bData[1] = 0xac;
                    // iPkts is read before this frame decrements it, so only the frame built while
                    // it is 1, the last one, gets control 0x00; earlier frames get 0x20.
                    if (iPkts != 1)
                    {
                        bData[2] = 0x20;
                    }
                    else
                    {
                        bData[2] = 0x00;
                    }
                    bData[3] = (byte)(iValidPktLen - 5 - 1);
                    bData[4] = (byte)(Pkt.SrcAddr % 256);
                    bData[5] = (byte)(Pkt.SrcAddr / 256);
                    bData[6] = (byte)(Pkt.Addr % 256);
                    bData[7] = (byte)(Pkt.Addr / 256);
                    bData[9] = 0x00;
                    int iPktLen = 0;
                    if (bfirst)
                    {
                        // The first frame's index byte is 0x40 plus the number of frames after it,
                        // 0x42 for Len 600; later frames count down to 0.
                        bData[8] = (byte)(0x40 + iPkts-- - 1);
                        bData[10] = (byte)((Pkt.Len - 2) / 256);
                        bData[11] = (byte)((Pkt.Len - 2) % 256);
                        bfirst = false;
                        for (iPktLen = 0; (iPktLen < Pkt.Len - 4) && (iPktLen<238); ++iPktLen)
                        {
                            bData[iPktLen + 12] = Pkt.Data[iPktLen + iDestIndex];
                        }
                        // iPktLen becomes the copied count plus 10, so the CRC below covers index
                        // 2 through the last data byte at 11 + copied count.
                        iPktLen = iPktLen + 10;
                        Pkt.Len = (short)(Pkt.Len - iPktLen + 10);
                        iDestIndex = iDestIndex + iPktLen - 10;
                        bData[14] = 0x23;
                        bData[32] = 0x04;
                        ushort uCrc;
                        uCrc = Crc16(bData, 2, iPktLen);
                        bData[12 + iPktLen - 10] = (byte)(uCrc % 256);
                        bData[13 + iPktLen - 10] = (byte)(uCrc / 256);                        
                    }
                    else
                    {
                        // Later frames have no length field, so their data starts at index 10 and
                        // holds up to 240 bytes. The CRC, copied count + 8 bytes from index 2,
                        // ends at the last data byte.
                        bData[8] = (byte)(iPkts-- -1);
                        for ( iPktLen= 0; (iPktLen < Pkt.Len - 4) && (iPktLen < 240); ++iPktLen)
                        {
                            bData[iPktLen + 10] = Pkt.Data[iPktLen + iDestIndex];
                        }
                        iPktLen = iPktLen + 8;
                        Pkt.Len = (short)(Pkt.Len - iPktLen + 8);
                        iDestIndex = iDestIndex + iPktLen - 8;
                        ushort uCrc;
                        uCrc = Crc16(bData, 2, iPktLen);
                        bData[10 + iPktLen - 8] = (byte)(uCrc % 256);
                        bData[11 + iPktLen - 8] = (byte)(uCrc / 256);
                    }
                    vNew.Byte = bData;
                    IsPktValid IsV = new IsPktValid(IsValid);
                    vNew.IsValid = IsV;
                    vNew.Name = Pkt.Name;                                
                    // Frames before the last always ask for a response and carry no callback. The
                    // caller's callback, parameters and Response flag go only on the frame
                    // enqueued when iPkts reaches 0.
                    if (iPkts > 0)
                    {
                        vNew.Response = true;
                    }
                    else
                    {
                        vNew.CallBack = CB;
                        vNew.CallBackParm = CBP;
                        vNew.CallBackParm2 = CBP2;
                        vNew.Response = Pkt.Response;
                    }
                    vNew.PortType = this.P.PortType;
                    //added to write device type in case of Diagnosis
                    vNew.DeviceType = Pkt.DeviceType;
                    vNew.DeviceTypeName = Name;
                    this.P.TxPktQ.Enqueue(vNew);
                }
            }
        }
        /// <summary>
        /// Rebuilds MsgT, the length and the first Len - 1 data bytes in a scratch buffer and
        /// compares their CRC with the value stored low byte first at Data[Len - 1] and Data[Len].
        /// Data must therefore hold Len + 1 bytes, and an empty record is rejected.
        /// </summary>
        public override bool IsValid(RawPacket Pkt)
        {
            if (Pkt.Len == 0)
            {
                return false;
            }
            byte[] B = new byte[256 + 4];
            B[0] = Pkt.MsgT;
            B[1] = (byte)Pkt.Len;
            for (int i = 0; i < Pkt.Len - 1; ++i)
            {
                B[2 + i] = Pkt.Data[i];
            }
            //Since we are 1 byte later, we want to check crcof length+data, so all is decremented
            if (Crc16(B, Pkt.Len + 1) != (ushort)(Pkt.Data[Pkt.Len - 1] + (Pkt.Data[Pkt.Len] * 256)))
            {
                return false;
            }   
            return true;
        }
    }
}
