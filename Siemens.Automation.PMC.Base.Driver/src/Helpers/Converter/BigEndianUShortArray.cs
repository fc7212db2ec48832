/*
 * Wraps a caller's array of 16-bit values by reference, without copying or reordering; the indexer
 * and UShorts read and write that same array.
 */
using System;

namespace Siemens.Automation.PMC.Base.Driver.Helpers.Converter
{
    public class BigEndianUShortArray
    {
        private UInt16[] ushorts;

        public UInt16[] UShorts { get { return ushorts; } }

        public BigEndianUShortArray(UInt16[] bigEndianUShorts)
        {
            ushorts = bigEndianUShorts;
        }
        public UInt16 this[int index] { get { return ushorts[index]; } set { ushorts[index] = value; } }
    }
}
