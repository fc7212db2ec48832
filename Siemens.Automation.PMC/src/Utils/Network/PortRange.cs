/*
 * Parses "n" or "n-m" into an inclusive port range, swapping the bounds if they are given in
 * reverse, and enumerates every port in it.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Utils.Network
{
    internal class PortRange
    {
        protected uint m_PortSmallest;
        protected uint m_PortLargest;

        public PortRange(string portRangeText)
        {
            string[] portNumbers = portRangeText.Split('-');
            if (portNumbers.Length == 1)
            {
                // A number that fails to parse leaves the bound at 0, so "abc" yields the single
                // port 0.
                uint.TryParse(portRangeText, out m_PortSmallest);
                m_PortLargest = m_PortSmallest;
            }
            else
            {
                uint.TryParse(portNumbers[0], out m_PortSmallest);
                uint.TryParse(portNumbers[1], out m_PortLargest);

                if (m_PortLargest < m_PortSmallest)
                {
                    // Swap
                    uint temporary = m_PortSmallest;
                    m_PortSmallest = m_PortLargest;
                    m_PortLargest = temporary;
                }
            }
        }

        internal IEnumerable<UInt16> Enumerate()
        {
            uint portNumber = m_PortSmallest;
            while (portNumber <= m_PortLargest)
            {
                // In an unchecked context the cast keeps only the low 16 bits, so 65536 comes out
                // as 0.
                yield return (ushort)portNumber;
                portNumber++;
            }
        }
    }
}
