/*
 * Computes a 16-bit table-driven checksum over a byte array. CalculateCrc is the public entry
 * point: it rejects null and hands the bytes to GenerateCrc. GenerateCrc folds each byte into a
 * running value through the 256-entry static table and masks the result to 16 bits. The table is
 * only read here, so calls share no changing state. PnNameConverter formats the result as four
 * lowercase hex digits, appends them to escaped station names and compares them when decoding.
 */
namespace Siemens.Welrator.HwConfiguration.Basics.Utilities
{
    using System;
    using System.Linq;

    /// <summary>
    /// CRC calculation for the Profinet naming scheme
    /// CRC type: MODBUS (824b4, x^16 + x^15 + x^2 + 1, Init = 0x0000, RefIn+RefOut = true, XorOut=0000)
    /// </summary>
    public static class CrcUtilities
    {
        /// <summary>
        /// Calculates CRC from the input string
        /// </summary>
        /// <param name="input">Input string</param>
        /// <returns>16 bit CRC result</returns>
        public static ulong CalculateCrc(byte[] input)
        {
            // A null array throws. An empty array passes this check and yields 0, because the loop
            // in GenerateCrc never runs.
            if (null == input)
            {
                throw new ArgumentNullException("input");
            }

            // The work is done in GenerateCrc, which sees only arrays already checked for null.
            ulong crc = GenerateCrc(input);

            // Only the low 16 bits can be set, so callers may format the value with exactly four
            // hex digits.
            return crc;
        }
        /// <summary>
        /// This function calculates the CRC.
        /// </summary>
        /// <param name="buffer">Data buffer</param>
        /// <returns>Calculated CRC</returns>
        private static ulong GenerateCrc(byte[] buffer)
        {
            // The running value starts at zero and no final XOR is applied, so the checksum of an
            // empty buffer is 0.
            ulong crc = 0;

            // Bytes are taken in array order, so reordering the input changes the result.
            for (int i = 0; i < buffer.Length; i++)
            {
                // Each byte is XORed into the low byte of the running value, and the result picks
                // a table entry. That index is at most 255, matching the 256 entries. The running
                // value is then shifted right by 8 and XORed with the entry. Example: starting
                // from 0 with the single byte 0x01, the index is 1, and the result is
                // s_CrcTable[1] = 0xC0C1.
                crc = (crc >> 8) ^ s_CrcTable[(crc & 0xff) ^ buffer[i]];
            }

            // Keeps the result within 0 to 0xFFFF whatever the width of the ulong.
            crc &= 0xffff;

            return crc;
        }

        /// <summary>
        /// Generator Polynominal: Used CRC standard, MODBUS: 8H005. MSB is omitted
        /// </summary>
        private static ulong[] s_CrcTable = new ulong[]
        {
            0x0000ul, 0xC0C1ul, 0xC181ul, 0x0140ul, 0xC301ul, 0x03C0ul, 0x0280ul, 0xC241ul,
            0xC601ul, 0x06C0ul, 0x0780ul, 0xC741ul, 0x0500ul, 0xC5C1ul, 0xC481ul, 0x0440ul,
            0xCC01ul, 0x0CC0ul, 0x0D80ul, 0xCD41ul, 0x0F00ul, 0xCFC1ul, 0xCE81ul, 0x0E40ul,
            0x0A00ul, 0xCAC1ul, 0xCB81ul, 0x0B40ul, 0xC901ul, 0x09C0ul, 0x0880ul, 0xC841ul,
            0xD801ul, 0x18C0ul, 0x1980ul, 0xD941ul, 0x1B00ul, 0xDBC1ul, 0xDA81ul, 0x1A40ul,
            0x1E00ul, 0xDEC1ul, 0xDF81ul, 0x1F40ul, 0xDD01ul, 0x1DC0ul, 0x1C80ul, 0xDC41ul,
            0x1400ul, 0xD4C1ul, 0xD581ul, 0x1540ul, 0xD701ul, 0x17C0ul, 0x1680ul, 0xD641ul,
            0xD201ul, 0x12C0ul, 0x1380ul, 0xD341ul, 0x1100ul, 0xD1C1ul, 0xD081ul, 0x1040ul,
            0xF001ul, 0x30C0ul, 0x3180ul, 0xF141ul, 0x3300ul, 0xF3C1ul, 0xF281ul, 0x3240ul,
            0x3600ul, 0xF6C1ul, 0xF781ul, 0x3740ul, 0xF501ul, 0x35C0ul, 0x3480ul, 0xF441ul,
            0x3C00ul, 0xFCC1ul, 0xFD81ul, 0x3D40ul, 0xFF01ul, 0x3FC0ul, 0x3E80ul, 0xFE41ul,
            0xFA01ul, 0x3AC0ul, 0x3B80ul, 0xFB41ul, 0x3900ul, 0xF9C1ul, 0xF881ul, 0x3840ul,
            0x2800ul, 0xE8C1ul, 0xE981ul, 0x2940ul, 0xEB01ul, 0x2BC0ul, 0x2A80ul, 0xEA41ul,
            0xEE01ul, 0x2EC0ul, 0x2F80ul, 0xEF41ul, 0x2D00ul, 0xEDC1ul, 0xEC81ul, 0x2C40ul,
            0xE401ul, 0x24C0ul, 0x2580ul, 0xE541ul, 0x2700ul, 0xE7C1ul, 0xE681ul, 0x2640ul,
            0x2200ul, 0xE2C1ul, 0xE381ul, 0x2340ul, 0xE101ul, 0x21C0ul, 0x2080ul, 0xE041ul,
            0xA001ul, 0x60C0ul, 0x6180ul, 0xA141ul, 0x6300ul, 0xA3C1ul, 0xA281ul, 0x6240ul,
            0x6600ul, 0xA6C1ul, 0xA781ul, 0x6740ul, 0xA501ul, 0x65C0ul, 0x6480ul, 0xA441ul,
            0x6C00ul, 0xACC1ul, 0xAD81ul, 0x6D40ul, 0xAF01ul, 0x6FC0ul, 0x6E80ul, 0xAE41ul,
            0xAA01ul, 0x6AC0ul, 0x6B80ul, 0xAB41ul, 0x6900ul, 0xA9C1ul, 0xA881ul, 0x6840ul,
            0x7800ul, 0xB8C1ul, 0xB981ul, 0x7940ul, 0xBB01ul, 0x7BC0ul, 0x7A80ul, 0xBA41ul,
            0xBE01ul, 0x7EC0ul, 0x7F80ul, 0xBF41ul, 0x7D00ul, 0xBDC1ul, 0xBC81ul, 0x7C40ul,
            0xB401ul, 0x74C0ul, 0x7580ul, 0xB541ul, 0x7700ul, 0xB7C1ul, 0xB681ul, 0x7640ul,
            0x7200ul, 0xB2C1ul, 0xB381ul, 0x7340ul, 0xB101ul, 0x71C0ul, 0x7080ul, 0xB041ul,
            0x5000ul, 0x90C1ul, 0x9181ul, 0x5140ul, 0x9301ul, 0x53C0ul, 0x5280ul, 0x9241ul,
            0x9601ul, 0x56C0ul, 0x5780ul, 0x9741ul, 0x5500ul, 0x95C1ul, 0x9481ul, 0x5440ul,
            0x9C01ul, 0x5CC0ul, 0x5D80ul, 0x9D41ul, 0x5F00ul, 0x9FC1ul, 0x9E81ul, 0x5E40ul,
            0x5A00ul, 0x9AC1ul, 0x9B81ul, 0x5B40ul, 0x9901ul, 0x59C0ul, 0x5880ul, 0x9841ul,
            0x8801ul, 0x48C0ul, 0x4980ul, 0x8941ul, 0x4B00ul, 0x8BC1ul, 0x8A81ul, 0x4A40ul,
            0x4E00ul, 0x8EC1ul, 0x8F81ul, 0x4F40ul, 0x8D01ul, 0x4DC0ul, 0x4C80ul, 0x8C41ul,
            0x4400ul, 0x84C1ul, 0x8581ul, 0x4540ul, 0x8701ul, 0x47C0ul, 0x4680ul, 0x8641ul,
            0x8201ul, 0x42C0ul, 0x4380ul, 0x8341ul, 0x4100ul, 0x81C1ul, 0x8081ul, 0x4040ul
        };
    }
}
