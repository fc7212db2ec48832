/*
 * Frames Modbus requests onto the port's transmit queue and checks the CRC of received RTU frames.
 * SendPacket builds either a TCP frame with a six-byte header or an RTU frame ending in a CRC,
 * attaches the callback and IsValid as the validator, then enqueues it on TxPktQ. Both methods
 * read ModbusTCP by casting the port to ModbusPort.
 */
using System;
using System.IO.Ports;

namespace Siemens.Automation.PMC.Comm
{
    [Serializable]
    public class ModbusProtocol : Protocol
    {
        public ModbusProtocol(Port P)
            : base(P)
        {
        }

        // request/response boolean is set on the enqueue side
        public void SendPacket(ModbusPacket Pkt,
                               LLICallback CB,
                               object CBP, object CBP2,
                               string Name)
        {
            ValidPacket sendPkt = new ValidPacket();

            if (((ModbusPort)P).ModbusTCP)
            {
                // TCP frame: bytes 0-1 hold SeqNum big-endian as the transaction id, 2-3 a zero
                // protocol id, 4-5 Pkt.Len, which counts address, function code and data, so Len-2
                // data bytes follow at offset 8.
                sendPkt.Byte = new byte[Pkt.Len + 6];
                sendPkt.Byte[0] = (byte)(Pkt.SeqNum / 256);
                sendPkt.Byte[1] = (byte)(Pkt.SeqNum % 256);
                sendPkt.Byte[2] = 0;
                sendPkt.Byte[3] = 0;
                sendPkt.Byte[4] = (byte)(Pkt.Len / 256);
                sendPkt.Byte[5] = (byte)(Pkt.Len % 256);
                sendPkt.Byte[6] = Pkt.Addr;
                sendPkt.Byte[7] = Pkt.MsgT;

                sendPkt.CallBack = CB;
                sendPkt.CallBackParm = CBP;
                sendPkt.CallBackParm2 = CBP2;
                sendPkt.IsValid = new IsPktValid(IsValid);
                sendPkt.Name = Pkt.Name;

                for (int i = 0; i < Pkt.Len - 2; i++)
                {
                    sendPkt.Byte[8 + i] = Pkt.Data[i];
                }
            }
            else
            {
                // RTU frame: address, function code, Len data bytes, then two CRC bytes.
                sendPkt.Byte = new byte[Pkt.Len + 4];
                sendPkt.Byte[0] = Pkt.Addr;
                sendPkt.Byte[1] = Pkt.MsgT;

                sendPkt.CallBack = CB;
                sendPkt.CallBackParm = CBP;
                sendPkt.CallBackParm2 = CBP2;
                sendPkt.IsValid = new IsPktValid(IsValid);
                sendPkt.Name = Pkt.Name;

                int i;

                for (i = 0; i < Pkt.Len; i++)
                {
                    sendPkt.Byte[2 + i] = Pkt.Data[i];
                }

                //calculate crc and add to end
                ushort CRC = Crc16(sendPkt.Byte, 2 + Pkt.Len);

                // CRC goes low byte first, so 0x1234 is sent as 0x34, 0x12.
                sendPkt.Byte[2 + Pkt.Len] = (byte)(CRC % 256);
                sendPkt.Byte[2 + Pkt.Len + 1] = (byte)(CRC / 256);
            }

            sendPkt.Response = Pkt.Response;

            // Address 0 is the Modbus broadcast address, which gets no reply, so no response is
            // awaited whatever Pkt.Response says.
            if (Pkt.Addr == 0)
            {
                sendPkt.Response = false;
            }

            sendPkt.PortType = P.PortType;
            sendPkt.DeviceType = Pkt.DeviceType;
            sendPkt.DeviceTypeName = Name;

            P.TxPktQ.Enqueue(sendPkt);
        }

        // only called if there is data and will only check the error
        // in the CRC and frame.
        public override bool IsValid(RawPacket Pkt)
        {

            // TCP frames carry no CRC and pass unchecked.
            if (!((ModbusPort)P).ModbusTCP)
            {
                byte[] data = new byte[260];

                //build CRC
                data[0] = Pkt.Sync;
                data[1] = Pkt.MsgT;

                // The Len field holds the byte after the function code, which is part of the CRC
                // input.
                data[2] = (byte)Pkt.Len;

                // save packet length
                byte PktLen = (byte)Pkt.Len;

                // if exception length = 3
                if ((data[1] & 0x80) != 0)
                {
                    // An exception reply (high bit set on the function code) is just address, code
                    // and one byte, so no data bytes enter the CRC.
                    Pkt.Len = 0;
                }

                // packet length for response
                if (data[1] == 0x10)
                {
                    // Echo replies to 0x10, 0x08, 0x06 and 0x05 have the Len byte plus three data
                    // bytes before the CRC.
                    Pkt.Len = 3;
                }
                if (data[1] == 0x08)
                {
                    Pkt.Len = 3;
                }
                if (data[1] == 0x06)
                {
                    Pkt.Len = 3;
                }
                if (data[1] == 0x05)
                {
                    Pkt.Len = 3;
                }

                // The received CRC then sits at Data[Len] and Data[Len+1], low byte first.
                for (int i = 0; i < Pkt.Len; i++)
                {
                    data[3 + i] = Pkt.Data[i];
                }

                //calculate crc and add to end
                if (Crc16(data, Pkt.Len + 3) != Pkt.Data[Pkt.Len] + 256 * Pkt.Data[Pkt.Len + 1])
                {
                    //restore packet length
                    Pkt.Len = PktLen;
                    return false;
                }

                // Len was changed only for the check and is restored on both exits.
                Pkt.Len = PktLen;
            }
            return true;
        }
    }
}
