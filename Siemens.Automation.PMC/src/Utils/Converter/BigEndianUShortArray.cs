/*
 * Wraps a private copy of a range of ushorts and exposes it through UShorts, an indexer and Slice;
 * ToArrayString renders it wrapped in "new ushort[] { ... }".
 */
using System;
using System.Text;

namespace Siemens.Automation.PMC.Utils.Converter
{
    /// <summary>
    /// Interprets data as Big Endian. This means: The higher value byte comes first.
    /// </summary>
    public struct BigEndianUShortArray
    {
        private readonly UInt16[] m_Ushorts;

        public UInt16[] UShorts
        {
            get { return m_Ushorts; }
        }

        /// <summary>
        /// Only the upper end is checked: an array of 4 with offset 2 and count 3 throws here. A
        /// negative offset or count passes this check and fails in the allocation or copy that
        /// follows.
        /// </summary>
        public BigEndianUShortArray(UInt16[] bigEndianUShorts, int offset, int numberOfUShorts)
        {
            if (bigEndianUShorts.Length < offset || bigEndianUShorts.Length < offset + numberOfUShorts)
                throw new IndexOutOfRangeException();

            m_Ushorts = new ushort[numberOfUShorts];
            Array.Copy(bigEndianUShorts, offset, m_Ushorts, 0, numberOfUShorts);
        }

        public BigEndianUShortArray(UInt16[] bigEndianUShorts)
            : this(bigEndianUShorts, 0, bigEndianUShorts.Length)
        {
        }

        public BigEndianUShortArray(BigEndianUShortArray value)
            : this(value.m_Ushorts, 0, value.m_Ushorts.Length)
        {
        }

        /// <summary>
        /// The setter writes into the inner array, so struct copies made by assignment share the
        /// change. Results of Slice and the copy constructor have their own array and do not.
        /// </summary>
        public UInt16 this[int index]
        {
            get { return m_Ushorts[index]; }
            set { m_Ushorts[index] = value; }
        }

        public BigEndianUShortArray Slice(int offset, int length)
        {
            return new BigEndianUShortArray(m_Ushorts, offset, length);
        }

        public string ToArrayString()
        {
            return new StringBuilder().Append("new ushort[] { ")
                .Append(m_Ushorts.ToString(", "))
                .Append(" }").ToString();
        }
    }
}
