/*
 * Builds a Modbus ASCII request frame from a request's slave id and PDU. The frame is a start
 * character, then each byte as two uppercase hex-digit ASCII codes, then a two-character LRC, then
 * CR and LF. The finished bytes are exposed through NetworkFrame. CalculateLRC is public and
 * static so the ASCII request can also use it to check the LRC of a reply.
 */
using System;

namespace Siemens.Automation.PMC.Protocols.Modbus.Serial
{
    public class ModbusAsciiFrame : ISerialFrame
    {
        public byte[] NetworkFrame { get; private set; }

        public ModbusAsciiFrame(IModbusRequest request)
        {
            // The size is two characters per PDU byte, two for the slave id, two for the LRC, and
            // three for the start character plus CR LF; a 5-byte PDU gives 10 + 7 = 17 bytes.
            var frame = new byte[request.PduFrame.Length * 2 + 2 + 2 + 3];
            int byteCount = 0;

            frame[byteCount] = 0x3a;														// start character
            ++byteCount;

            TransformByteToAscii(request.SlaveId, frame, byteCount);
            byteCount += 2;

            for (int i = 0; i < request.PduFrame.Length; i++)
            {
                TransformByteToAscii(request.PduFrame[i], frame, byteCount);
                byteCount += 2;
            }

            // The LRC covers the slave id and the raw PDU bytes, not their ASCII form.
            TransformByteToAscii(CalculateLRC(request.SlaveId, request.PduFrame), frame, byteCount);
            byteCount += 2;

            // CR and LF fill the last two slots, right after the two LRC characters.
            frame[frame.Length - 2] = 0x0d;
            frame[frame.Length - 1] = 0x0a;

            NetworkFrame = frame;
        }

        /// <summary>
        /// Sums the bytes into a uint. Multiplying by UInt64.MaxValue in ulong arithmetic then
        /// wraps to the negated sum, so the low byte is the two's complement of the sum's low byte.
        /// Example: slave id 0x01 and PDU 03 00 00 00 01 sum to 0x05, giving 0xFB.
        /// </summary>
        public static byte CalculateLRC(byte initValue, byte[] bytes)
        {
            var sum = (uint)initValue;

            foreach (var byt in bytes)
            {
                sum += byt;
            }

            return (byte)((sum * UInt64.MaxValue) & 0xff);
        }

        private void TransformByteToAscii(byte fromByte, byte[] buffer, int offset)
        {
            // Format "x2" gives two lowercase digits with a leading zero, so 0x0A becomes "0a";
            // CharToByte then maps each digit to its uppercase ASCII code.
            string fromByteString = fromByte.ToString("x2");
            buffer[offset] = CharToByte(fromByteString[0]);
            buffer[offset + 1] = CharToByte(fromByteString[1]);
        }

        private byte CharToByte(char c)
        {
            switch (c)
            {
                case '0':
                    return 0x30;
                case '1':
                    return 0x31;
                case '2':
                    return 0x32;
                case '3':
                    return 0x33;
                case '4':
                    return 0x34;
                case '5':
                    return 0x35;
                case '6':
                    return 0x36;
                case '7':
                    return 0x37;
                case '8':
                    return 0x38;
                case '9':
                    return 0x39;
                case 'A':
                case 'a':
                    return 0x41;
                case 'B':
                case 'b':
                    return 0x42;
                case 'C':
                case 'c':
                    return 0x43;
                case 'D':
                case 'd':
                    return 0x44;
                case 'E':
                case 'e':
                    return 0x45;
                case 'F':
                case 'f':
                    return 0x46;
                default:
                    // Only reached for characters that the "x2" formatting in TransformByteToAscii
                    // never produces.
                    throw new Exception("Not expected character: " + c);
            }
        }
    }
}
