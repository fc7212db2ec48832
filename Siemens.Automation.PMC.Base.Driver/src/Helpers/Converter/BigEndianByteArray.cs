/*
 * Wraps a byte array and reads and writes single bytes by index. A copy constructor and Slice give
 * an instance its own array, while the array constructor keeps the caller's array. The array is
 * stored in the data-contract member named BigEndianByteArray_Bytes.
 */
using System;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Driver.Helpers.Converter
{
    [DataContract(Name = "BigEndianByteArray")]
    public class BigEndianByteArray
    {
        [DataMember(Name = "BigEndianByteArray_Bytes")]
        protected byte[] bytes;

        public byte[] Bytes
        {
            get 
            { 
                return bytes; 
            }
        }

        /// <summary>
        /// The caller's array is kept by reference, so later changes through either side are seen
        /// by both.
        /// </summary>
        public BigEndianByteArray(byte [] bigEndianBytes)
        {
            this.bytes = bigEndianBytes;
        }

        public BigEndianByteArray(BigEndianByteArray value)
        {
            // A new array is allocated so the copy and the source never share storage.
            this.bytes = new byte[value.bytes.Length];
            Array.Copy(value.bytes, this.bytes, bytes.Length);
        }

        public byte this[int index]
        {
            get
            {
                return this.bytes[index];
            }
            set
            {
                this.bytes[index] = value;
            }
        }

        public BigEndianByteArray Slice(int offset, int length)
        {
            // The slice must end within the array: with 10 bytes, offset 8 and length 2 passes,
            // but length 3 throws. The bytes are copied, so writing to the slice leaves the source
            // unchanged.
            if (this.bytes.Length < offset || this.bytes.Length < offset + length)
                throw new IndexOutOfRangeException();

            byte[] newSlice = new byte[length];
            Array.Copy(this.bytes, offset, newSlice, 0, length);
            return new BigEndianByteArray(newSlice);
        }
    }
}
