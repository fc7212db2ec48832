/*
 * Holds integer addresses parsed once in the constructor from a range string by
 * AddressParser.ParseRanges, and exposes them for enumeration along with their count.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    internal class ModbusAddresses: IEnumerable<int>
    {
        public int Count
        {
            get { return m_Addresses.Count; }
        }

        protected readonly List<int> m_Addresses = new List<int>();

        public ModbusAddresses(string multipleRange)
        {
            // A null or empty string skips parsing and leaves the list empty, so Count is 0 and
            // enumeration yields nothing.
            if(!string.IsNullOrEmpty(multipleRange))
                m_Addresses =  AddressParser.ParseRanges(multipleRange).ToList();
        }
        public IEnumerator<int> GetEnumerator()
        {
            return m_Addresses.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
