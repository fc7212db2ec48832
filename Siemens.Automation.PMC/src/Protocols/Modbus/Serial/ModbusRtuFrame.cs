/*
 * Builds Modbus RTU frames (slave id, PDU, two CRC16 bytes). Static helpers check a received
 * frame's CRC, cut out its PDU and test its function code for the exception flag.
 */
using System;
using Siemens.Automation.PMC.Protocols.Modbus.Util;

namespace Siemens.Automation.PMC.Protocols.Modbus.Serial
{
    public class ModbusRtuFrame : ISerialFrame
    {
        private readonly byte[] frame;

        public byte[] NetworkFrame
        {
            get { return frame; }
        }

        public ModbusRtuFrame(IModbusRequest request)
        {
            // One byte for the slave id, then the PDU, then two CRC bytes.
            var frame = new byte[3 + request.PduFrame.Length];

            frame[0] = request.SlaveId;
            Array.Copy(request.PduFrame, 0, frame, 1, request.PduFrame.Length);

            // The CRC covers the slave id and the PDU, that is, everything except the last two
            // bytes.
            var crc = CRC16.CalculateCrc(frame, 0, request.PduFrame.Length + 1);

            frame[frame.Length - 2] = crc[0];
            frame[frame.Length - 1] = crc[1];

            this.frame = frame;
        }

        public static bool IsCrcCorrect(byte[] adu, int offset, int length)
        {
            if (length == 0)
                return false;

            // Running CRC16 over the whole frame, its two CRC bytes included, must give two zero
            // bytes for the frame to pass; an empty range fails.
            var crc = CRC16.CalculateCrc(adu, offset, length);

            return ((crc[0] == 0) && (crc[1] == 0));
        }

        public static byte[] ExtractPdu(byte[] adu, int offset, int length)
        {
            // Drops the slave id and the two CRC bytes, so length must be at least 3.
            var pdu = new byte[length - 3];

            Array.Copy(adu, offset + 1, pdu, 0, pdu.Length);

            return pdu;
        }

        public static bool IsException(byte[] responseFrame, int offset, int readBytes)
        {
            // The byte after the slave id is the function code; its high bit marks an exception
            // reply.
            return ((responseFrame[offset + 1] & 0x80) > 0);
        }
    }
}
