/*
 * Builds the identify request for one device from opcode IdentifyRequest, version 1 and the given
 * MAC; the controller's PingDevice sends it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages
{
    internal class IpLessIdentifyRequest : IpLessMessage
    {
        public IpLessIdentifyRequest(IEnumerable<byte> macAddress) : base(new byte[]
        {
            OpCodes.IdentifyRequest,
            1
        }.Concat(macAddress).ToArray())
        {
        }
    }
}
