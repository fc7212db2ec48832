/*
 * Describes a set of IPv4 addresses as an inclusive byte range for each of the four octets, parsed
 * from strings such as "10", "0", "0-1", "1-10". Count multiplies the widths of the four ranges,
 * and GetAllAddresses walks them with the first octet outermost. An octet with no string stays at
 * 0 to 0.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace Siemens.Automation.PMC.Utils.Network
{
    public class IpAddressRange
    {
        protected byte[] m_SmallestAddress = new byte[4];
        protected byte[] m_LargestAddress = new byte[4];
        private const int c_MaxNumberOfRanges = 4;

        public long Count
        {
            get
            {
                long count = 1;
                for (int i = 0; i < c_MaxNumberOfRanges; i++)
                {
                    // Example: "10", "0", "0-1", "1-10" gives 1 * 1 * 2 * 10 = 20.
                    count *= m_LargestAddress[i] - m_SmallestAddress[i] + 1;
                }
                return count;
            }
        }

        public IpAddressRange(params string[] ipAddressPartStrings)
        {
            int index = 0;
            // The running index sends the first string to the first octet; a fifth string would
            // index past the four-byte arrays and throw.
            ipAddressPartStrings.ForEach(x => ToBytes(x, index++));
        }

        public IEnumerable<IPAddress> GetAllAddresses()
        {
            // The loop counters are int so that an upper bound of 255 can end the loop; a byte
            // counter would wrap to 0 and never pass it.
            for (int first = m_SmallestAddress[0]; first <= m_LargestAddress[0]; first++)
            {
                for (int second = m_SmallestAddress[1]; second <= m_LargestAddress[1]; second++)
                {
                    for (int third = m_SmallestAddress[2]; third <= m_LargestAddress[2]; third++)
                    {
                        for (int fourth = m_SmallestAddress[3]; fourth <= m_LargestAddress[3]; fourth++)
                        {
                            yield return new IPAddress(new byte[] {(byte) first, (byte) second, (byte) third, (byte) fourth});
                        }
                    }
                }
            }
        }

        protected void ToBytes(string range, int index)
        {
            // "a-b" sets both bounds separately, and a single number sets both to the same value.
            // Byte.Parse throws for text that is not a number from 0 to 255, and anything after a
            // second dash is ignored.
            if (range.Contains("-"))
            {
                string[] addresses = range.Split('-');
                m_SmallestAddress[index] = Byte.Parse(addresses[0]);
                m_LargestAddress[index] = Byte.Parse(addresses[1]);
            }
            else
            {
                m_SmallestAddress[index] = Byte.Parse(range);
                m_LargestAddress[index] = Byte.Parse(range);
            }
        }
    }
}
