using System;

namespace Siemens.Automation.PMC.Base.Util
{
    /// <summary>
    /// Bitwise CRC-32 with polynomial 0x04C11DB7, MSB first, initial value 0, no reflection and no
    /// final XOR. The checksum of an empty array is 0.
    /// </summary>
    class File_CRC32
    {
        /// <summary>
        /// CRC32POLY is used to calculate the CRC32 checksum of a stream of bytes.
        /// </summary>
        private static UInt32 CRC32POLY = 0x04c11db7;

        public File_CRC32()
        {
            // Nothing to do
        }

        /// <summary>
        /// Returns the required crc32 checksum (4 Bytes) from the required byte
        /// stream.
        /// </summary>
        /// <param name="byteArray">the required byte stream</param>
        /// <returns>4 bytes of checksum</returns>
		public UInt32 GetCRC32(byte[] byteArray)
        {
            UInt32 crc32 = 0;
            Byte DataByte;
            Byte topBit;
            Byte bit;

            for (int i = 0; i < byteArray.Length; i++)
            {
                DataByte = byteArray[i];

                // The mask walks from bit 7 down to bit 0, so each byte is fed most significant
                // bit first.
                Byte dsrByte = 0x80;
                for (int j = 0; j < 8; j++)
                {
                    if ((DataByte & dsrByte) > 0)
                    {
                        bit = 1;
                    }
                    else
                    {
                        bit = 0;
                    }

                    dsrByte >>= 1;
                    topBit = 0;
                    if ((crc32 & 0x80000000) != 0)
                        topBit = 1; // left most CRC bit

                    // Shifting a set CRC top bit against a clear data bit (or the reverse) applies
                    // the polynomial. Comparing the two bits this way is the same as XORing the
                    // data bit into the top bit before the shift.
                    if (topBit != bit)
                    {
                        crc32 = ((crc32 << 1) ^ CRC32POLY);
                    }
                    else
                    {
                        crc32 <<= 1;
                    }
                }
            }
            return crc32;
        }

        /// <summary>
        /// Returns the required crc32 checksum (4 Bytes) from the required byte
        /// stream. The first 4 bytes are identified as PAC4200 file source identifier texts
        /// and are processed after the remaining data
        /// </summary>
        /// <param name="byteArray">the required byte stream</param>
        /// <returns>4 bytes of checksum</returns>
        public UInt32 GetCRC32PAC4200(byte[] byteArray)
        {
            UInt32 crc32 = 0;
            Byte DataByte;
            Byte topBit;
            Byte bit;

            // The first four bytes are skipped here and fed last. Inputs shorter than four bytes
            // throw at the second loop.
            for (int i = 4; i < byteArray.Length; i++) // start 4 cause PAC4200 texts before data
            {
                DataByte = byteArray[i];

                Byte dsrByte = 0x80;
                for (int j = 0; j < 8; j++)
                {
                    if ((DataByte & dsrByte) > 0)
                    {
                        bit = 1;
                    }
                    else
                    {
                        bit = 0;
                    }

                    dsrByte >>= 1;
                    topBit = 0;
                    if ((crc32 & 0x80000000) != 0)
                        topBit = 1; // left most CRC bit

                    if (topBit != bit)
                    {
                        crc32 = ((crc32 << 1) ^ CRC32POLY);
                    }
                    else
                    {
                        crc32 <<= 1;
                    }
                }
            }

            // now the four bytes of the PAC4200 source text
            for (int i = 0; i < 4; i++)
            {
                DataByte = byteArray[i];

                Byte dsrByte = 0x80;
                for (int j = 0; j < 8; j++)
                {
                    if ((DataByte & dsrByte) > 0)
                    {
                        bit = 1;
                    }
                    else
                    {
                        bit = 0;
                    }

                    dsrByte >>= 1;
                    topBit = 0;
                    if ((crc32 & 0x80000000) != 0)
                        topBit = 1; // left most CRC bit

                    if (topBit != bit)
                    {
                        crc32 = ((crc32 << 1) ^ CRC32POLY);
                    }
                    else
                    {
                        crc32 <<= 1;
                    }
                }
            }
            return crc32;
        }
    }
}
