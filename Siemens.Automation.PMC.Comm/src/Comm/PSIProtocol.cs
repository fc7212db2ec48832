/*
 * Frames PSI requests into a fixed 267-byte buffer and queues them on the port's TxPktQ, where
 * Port.TaCall picks them up one at a time. The command byte in Pkt.CMD_BI picks the layout. Each
 * layout ends in a 16-bit CRC written high byte first, computed by PSICrc16, which starts from 0
 * and feeds each byte most significant bit first through AddCrc. IsValid is attached to each
 * queued packet as its reply check, and commands outside the handled set are dropped without being
 * queued.
 */
using System;
using System.IO.Ports;

namespace Siemens.Automation.PMC.Comm
{
    public class PSIProtocol : Protocol
    {
        public PSIProtocol(Port P) : base(P) { }
        public void SendPacket(PSIPacket Pkt, LLICallback CB, Object CBP, Object CBP2, String Name)
        {
            ValidPacket ValidPkt = new ValidPacket();
            ushort CRC;
            int i;

            // Every layout uses this 267-byte buffer, sized for the QUAD4 layout whose last index
            // is 266; shorter layouts leave the rest zero.
            ValidPkt.Byte = new byte[267];

            // Byte 0 is the constant 2 in every layout and lies outside the CRC, which starts at
            // offset 1 in each case.
            ValidPkt.Byte[0] = 2;
            ValidPkt.Byte[1] = Pkt.CMD_BI;

            switch (Pkt.CMD_BI)
            {
                case 6:     //2-byte packet
                case 21:    //2-byte packet
                case 27:    //2-byte packet
                    // These short commands overwrite the command byte with Data[0], so bytes 1 and
                    // 2 carry the two data bytes and the CRC covers just those two.
                    ValidPkt.Byte[1] = Pkt.Data[0];
                    ValidPkt.Byte[2] = Pkt.Data[1];
                    CRC = PSICrc16(ValidPkt.Byte, 1, 2);
                    // High byte first: a CRC of 0x1234 puts 0x12 in byte 3 and 0x34 in byte 4.
                    ValidPkt.Byte[3] = (byte)(CRC / 256);
                    ValidPkt.Byte[4] = (byte)(CRC % 256);
                    break;
                case 88:    //15-byte packet
                    ValidPkt.Byte[2] = Pkt.SeqNo;                   //Seq. No.
                    ValidPkt.Byte[3] = (byte)(Pkt.Cmd / 256);       //short Cmd; // 16-bit (line 1)
                    ValidPkt.Byte[4] = (byte)(Pkt.Cmd % 256);
                    // Pkt.Data must hold at least 8 bytes here, or indexing it throws
                    // IndexOutOfRangeException.
                    for (i = 0; i < 8; ++i)                         //uint Data2[2]; // 2 32-bit zero fill fields, SEA S14xxx devices  
                        ValidPkt.Byte[i + 5] = Pkt.Data[i];      
                    // The CRC covers bytes 1 to 12: command, sequence number, the two Cmd bytes
                    // and the eight data bytes.
                    CRC = PSICrc16(ValidPkt.Byte, 1, 12);
                    ValidPkt.Byte[13] = (byte)(CRC / 256);          //ushort crc; // 16-bit CRC
                    ValidPkt.Byte[14] = (byte)(CRC % 256);
                    break;
                case 89:    //14-byte packet
                case 90:    //14-byte packet
                    ValidPkt.Byte[2] = Pkt.SeqNo;
                    for (i = 0; i < 6; ++i)                         //6-byte Data 
                        ValidPkt.Byte[3 + i] = Pkt.Data[i];
                    // Password goes out big-endian, so 0x01020304 becomes 01 02 03 04 in bytes 9
                    // to 12.
                    ValidPkt.Byte[9] = (byte)((Pkt.Password / 16777216) % 256);
                    ValidPkt.Byte[10] = (byte)((Pkt.Password / 65536) % 256);
                    ValidPkt.Byte[11] = (byte)((Pkt.Password / 256) % 256);
                    ValidPkt.Byte[12] = (byte)(Pkt.Password % 256); 
                    CRC = PSICrc16(ValidPkt.Byte, 1, 12);
                    ValidPkt.Byte[13] = (byte)(CRC / 256);
                    ValidPkt.Byte[14] = (byte)(CRC % 256);
                    break;
                case 12:    //QUAD4 packet
                    // ID goes out little-endian in bytes 2 to 5, so 0x01020304 becomes 04 03 02
                    // 01; bytes 6 and 7 repeat its two low bytes.
                    ValidPkt.Byte[2] = (byte)(Pkt.ID % 256);
                    ValidPkt.Byte[3] = (byte)((Pkt.ID / 256) % 256);
                    ValidPkt.Byte[4] = (byte)((Pkt.ID / (256 * 256)) % 256);
                    ValidPkt.Byte[5] = (byte)((Pkt.ID / (256 * 256 * 256)) % 256);
                    ValidPkt.Byte[6] = (byte)(Pkt.ID % 256);
                    ValidPkt.Byte[7] = (byte)((Pkt.ID / 256) % 256);
                    // Data needs at least 254 bytes and fills bytes 8 to 261; bytes 262 and 263
                    // stay zero but fall inside the CRC range of 1 to 263.
                    for (i = 0; i < 254; ++i)
                        ValidPkt.Byte[i + 8] = Pkt.Data[i];
                    CRC = PSICrc16(ValidPkt.Byte, 1, 263);
                    ValidPkt.Byte[264] = (byte)(CRC / 256);
                    ValidPkt.Byte[265] = (byte)(CRC % 256);
                    // The caller's ETB_EOT byte follows the CRC as the last byte of the frame.
                    ValidPkt.Byte[266] = Pkt.ETB_EOT;
                    break;
                default:
                    // An unknown command returns here, so nothing is queued and CB is never called
                    // for it.
                    return;
            }   //switch
            ValidPkt.CallBack = CB;
            ValidPkt.CallBackParm = CBP;
            ValidPkt.CallBackParm2 = CBP2;
            // When Port.TaCall dequeues the packet, it copies this delegate and the callback
            // fields into its own state.
            IsPktValid Dlg = new IsPktValid(this.IsValid);
            ValidPkt.IsValid = Dlg;
            ValidPkt.Name = Pkt.Name;
            ValidPkt.Response = Pkt.Response;
            ValidPkt.PortType = P.PortType;
            ValidPkt.DeviceType = Pkt.DeviceType;
            ValidPkt.DeviceTypeName = Name; //Pass in from higher driver 
            // The queue is synchronized, and the port's timer thread dequeues one packet per send.
            P.TxPktQ.Enqueue(ValidPkt);
        }
        /// <summary>
        /// Checks the CRC of a received packet.
        /// </summary>
        /// <param name="Pkt">The received packet.</param>
        public override Boolean IsValid(RawPacket Pkt)
        {
            ushort calc, orig;
            // Switches on byte 1, where SendPacket puts the command byte. Command bytes outside
            // the listed cases, 27 among them, pass with no check.
            switch (Pkt.Data[1])
            {
                case 88:
                case 89:
                case 90:
                    calc = PSICrc16(Pkt.Data, 1, 13);
                    // The received CRC is read high byte first from bytes 14 and 15 and checked
                    // against the CRC of bytes 1 to 13.
                    orig = (ushort)((Pkt.Data[14])*256 + Pkt.Data[15]);
                    if (calc != orig)
                        return false;
                    break;
                case 12:    //QUAD4 packet
                    // The QUAD4 check matches the send layout: the CRC of bytes 1 to 263 against
                    // bytes 264 and 265.
                    calc = PSICrc16(Pkt.Data, 1, 263);
                    orig = (ushort)((Pkt.Data[264]) * 256 + Pkt.Data[265]);
                    if (calc != orig)
                        return false;
                    break;
                case 6:   //PSI ID packet (5 bytes)
                case 21:
                    //First see if this is a valid PSI ID packet
                    calc = PSICrc16(Pkt.Data, 1, 2);
                    // A reply is accepted if it checks either as a 5-byte ID frame with its CRC in
                    // bytes 3 and 4, or as the longer layout with its CRC in bytes 14 and 15; it
                    // is rejected only if both checks fail.
                    orig = (ushort)((Pkt.Data[3]) * 256 + Pkt.Data[4]);
                    if (calc != orig)
                    {
                        //Now see if this is a valid SCMD packet.
                        calc = PSICrc16(Pkt.Data, 1, 13);
                        orig = (ushort)((Pkt.Data[14])*256 + Pkt.Data[15]);
                        if (calc != orig)
                            return false;
                    }
                    break;
            }
            return true;
        }
        /// <summary>
        /// Helper function for PSICrc16() below. 
        ///            
        /// Polynomial = X^16 + X^15 + X^2 + 1 
        /// </summary>
        private ushort AddCrc(ushort crc, Byte b)
        {
            Byte mask = 0x80;
            Byte tmp2;

            // Walks b from its top bit down. At each step, if the message bit differs from the
            // CRC's top bit, the CRC is shifted left and XORed with 0x8005; otherwise it is only
            // shifted. From crc 0 and b 0x80, the first step gives 0x8005.
            for (int j = 7; j >= 0; j--)
            {
                if ((crc & 0x8000) == 0x8000)
                    tmp2 = mask;
                else
                    tmp2 = 0;
                if ((b & mask) != tmp2) /* XOR */
                    crc = (ushort)((crc * 2) ^ 0x8005);
                else
                    crc *= 2;
                mask >>= 1;
            }
            return crc;
        }
        /// <summary>
        /// Computes the PSI CRC over length bytes of buf, starting at Offset.
        /// </summary>
        private ushort PSICrc16(Byte[] buf, int Offset, int length)
        {
            // Bytes are fed in order from Offset, and a length of 0 returns 0. The range Offset to
            // Offset+length-1 must lie inside buf.
            ushort crc = 0;
            int i = 0;

            while (length-- > 0)
                crc = AddCrc(crc, buf[Offset + i++]);
            return crc;
        }
    }
}
