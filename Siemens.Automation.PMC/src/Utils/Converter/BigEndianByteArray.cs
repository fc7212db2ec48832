#region Using directives

using System;

#endregion

namespace Siemens.Automation.PMC.Utils.Converter
{
    /// <summary>
    /// Value type wrapping a byte array. Copies of the struct share one array, so a write through
    /// the indexer is seen by every copy; only the constructors make a fresh array.
    /// </summary>
    public struct BigEndianByteArray
    {
        private readonly byte[] bytes;

        /// <summary>Byte values which are encoded in big endian way.
        /// As a result the least significant byte is the first one in the array.
        /// To get the value of an bit integer multiply the byte values by 256^(byte index)
        /// and than sum all values up.</summary>
        public byte[] Bytes
        {
            get { return bytes; }
        }

        /// <summary>Creates a byte array which is a extract of the given array.
        /// Throws an exception if the passed dimensions exceed the given array.</summary>
        /// <param name="bigEndianBytes">Array of bytes from which the object is getting a extract</param>
        /// <param name="offset">Offset in the given array from which the extraction begins</param>
        /// <param name="numberOfBytes">Number of bytes which are extracted to form the object</param>
        public BigEndianByteArray(byte[] bigEndianBytes, int offset, int numberOfBytes)
        {
            // Negative offset or count is not rejected here, so Array.Copy throws instead.
            // Example: length 10, offset 8, count 4 fails because 12 exceeds 10.
            if (bigEndianBytes.Length < offset || (bigEndianBytes.Length < offset + numberOfBytes))
            {
                throw new IndexOutOfRangeException();
            }
            // The slice is copied, so later changes to the source buffer do not reach this object.
            bytes = new byte[numberOfBytes];
            Array.Copy(bigEndianBytes, offset, bytes, 0, numberOfBytes);
        }

        /// <summary>Creates a byte array as a copy of the given array.</summary>
        /// <param name="bigEndianBytes">Big endian byte array</param>
        public BigEndianByteArray(byte[] bigEndianBytes) : this(bigEndianBytes, 0, bigEndianBytes.Length)
        {
        }

        /// <summary>Copy constructor</summary>
        public BigEndianByteArray(BigEndianByteArray value) : this(value.bytes, 0, value.bytes.Length)
        {
        }


        /// <summary>Enables accessing of the values of the single bytes</summary>
        /// <param name="index">Index of the wanted byte</param>
        /// <returns>Value of the according byte.</returns>
        public byte this[int index]
        {
            get { return bytes[index]; }
            set { bytes[index] = value; }
        }

        /// <summary>
        /// Bit 0 is the lowest bit. Example: bit 3 tests mask 8 in the byte at offset.
        /// </summary>
        public bool ToBool(int offset, byte bit)
        {
            return bytes[offset].IsSet((byte) (1 << bit));
        }

        public ushort ToUInt16()
        {
            return BigEndianConverter.ToUInt16(this);
        }

        public int ToInt()
        {
            return BigEndianConverter.ToInt(this);
        }
    }
}
