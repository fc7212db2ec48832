/*
 * Produces every IP address and port pair to probe by crossing an IpAddressRange with a PortRange.
 * Enumerate is lazy, with addresses as the outer loop, and the port range is enumerated again for
 * each address: addresses a1, a2 with ports 502, 503 yield (a1,502), (a1,503), (a2,502), (a2,503).
 */
using Siemens.Automation.PMC.Utils.Network;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
    internal class IpAddressAndPortRangeCombinator
    {
        #region declaration
        private readonly IpAddressRange m_IpAddressRange;
        private readonly PortRange m_PortRange;
        #endregion declaration

        #region constructor
        public IpAddressAndPortRangeCombinator(IpAddressRange ipAddressRange, PortRange portRange)
        {
            m_IpAddressRange = ipAddressRange;
            m_PortRange = portRange;
        }
        #endregion constructor

        #region methods
        internal IEnumerable<Tuple<IPAddress, ushort>> Enumerate()
        {
            // An empty range on either side yields no pairs at all.
            return m_IpAddressRange.GetAllAddresses().SelectMany(address => m_PortRange.Enumerate(), (address, port) => Tuple.Create(address, port));
        }
        #endregion methods
    }
}
