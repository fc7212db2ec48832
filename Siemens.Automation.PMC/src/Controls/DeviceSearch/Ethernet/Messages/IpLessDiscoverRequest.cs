/*
 * Builds the discover request, an 8-byte header with opcode DiscoverRequest, version 1 and the
 * all-255 Ethernet broadcast MAC as target.
 */
using System.Linq;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages
{
    internal class IpLessDiscoverRequest : IpLessMessage
    {
        public static readonly byte[] BroadCastMacAddress = {
            255,
            255,
            255,
            255,
            255,
            255
        };

        public IpLessDiscoverRequest() : base(new byte[]
        {
            OpCodes.DiscoverRequest,
            1
        }.Concat(BroadCastMacAddress).ToArray())
        {
        }
    }
}
