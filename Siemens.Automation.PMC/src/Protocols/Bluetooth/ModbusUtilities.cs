/*
 * Byte-order helpers shared by the frame builders. They split values into bytes most significant
 * first for CRC input and frames, and join byte pairs back into 16-bit register values. Several
 * helpers use BitConverter, which follows the machine byte order, so the examples below assume a
 * little-endian host.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Protocols.Bluetooth
{
    public static class ModbusUtilities
    {
        public static readonly int READ_TIMEOUT = 1000;
        public static readonly int WRITE_TIMEOUT = 1000;

        /// <summary>
        /// Modbus marks an exception reply by adding 0x80 to the request's function code, so 3
        /// becomes 0x83.
        /// </summary>
        internal const byte EXCEPTION_FUNCTION_CODE_OFFSET = 0x80;

        public static byte[] ConvertToBigEndianBytes(ushort value)
        {
            return new byte[]
            {
                Convert.ToByte((value & 0xFF00) >> 8),
                Convert.ToByte((value & 0x00FF))
            };
        }

        public static byte[] ConvertToBigEndianBytes(uint value)
        {
            var bytes = BitConverter.GetBytes(value);
            Array.Reverse(bytes);
            return bytes;
        }

        /// <summary>
        /// Despite the parameter names, the first argument becomes the high byte: (0x12, 0x34)
        /// gives 0x1234.
        /// </summary>
        public static ushort ConvertToRegisterValue(byte low, byte high)
        {
            return BitConverter.ToUInt16(new[] { high, low }, 0);
        }

        /// <summary>
        /// Reads the first two bytes least significant first: {0x12, 0x34} gives 0x3412, the
        /// reverse of ConvertToRegisterValue.
        /// </summary>
        public static ushort ConvertByteArrToUshort(byte[] byteArr)
        {
            return BitConverter.ToUInt16(new[] { byteArr[0], byteArr[1] }, 0);
        }

        /// <summary>
        /// Pairs bytes into registers and pads an odd last byte with a zero low byte: {0x12, 0x34,
        /// 0x56} gives {0x1234, 0x5600}, and an empty array gives an empty result.
        /// </summary>
        public static ushort[] ConvertToRegisterValues(byte[] data)
        {
            int length = data.Length % 2 == 0 ? data.Length / 2 : (data.Length / 2) + 1;
            var registerValues = new ushort[length];

            int i;
            for (i = 0; i < (length - 1); ++i)
            {
                registerValues[i] = ConvertToRegisterValue(data[i * 2], data[i * 2 + 1]);
            }

            if (data.Length % 2 == 1)
            {
                registerValues[i] = Convert.ToUInt16(data[i * 2] << 8);
            }
            else if (length > 0)
            {
                registerValues[i] = ConvertToRegisterValue(data[i * 2], data[i * 2 + 1]);
            }

            return registerValues;
        }

        public static ushort[] ConvertToRegisterValues(List<byte> data)
        {
            return ConvertToRegisterValues(data.ToArray());
        }
        /// <summary>
        /// Splits a 32-bit value into the high word and then the low word: 0x00012345 gives
        /// {0x0001, 0x2345}.
        /// </summary>
        public static ushort[] ConvertToRegisterValues(int value)
        {
            var retVal = new ushort[2];
            var arr = BitConverter.GetBytes(value);
            retVal[0] = BitConverter.ToUInt16(new[] { arr[2], arr[3] }, 0);
            retVal[1] = BitConverter.ToUInt16(new[] { arr[0], arr[1] }, 0);

            return retVal;
        }

        public static byte[] ConvertFromRegisterValueToBytes(ushort registerValue)
        {
            return new[]
            {
                Convert.ToByte((registerValue & 0xFF00) >> 8),
                Convert.ToByte((registerValue & 0x00FF))
            };
        }

        /// <summary>
        /// Writes each register most significant byte first, so {0x1234, 0xABCD} gives 12 34 AB CD,
        /// undoing ConvertToRegisterValues for even-length data.
        /// </summary>
        public static byte[] ConvertFromRegisterValuesToBytes(ushort[] registerValues)
        {
            var retVal = new byte[registerValues.Length * 2];

            for (int i = 0; i < registerValues.Length; ++i)
            {
                var bytes = ConvertFromRegisterValueToBytes(registerValues[i]);
                retVal[i * 2] = bytes[0];
                retVal[i * 2 + 1] = bytes[1];
            }

            return retVal;
        }

        public static byte[] ConvertFromRegisterValuesToBytes(List<ushort> registerValues)
        {
            return ConvertFromRegisterValuesToBytes(registerValues.ToArray());
        }
    }
}
