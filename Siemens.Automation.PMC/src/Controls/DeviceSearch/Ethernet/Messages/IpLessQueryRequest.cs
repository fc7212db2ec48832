using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages
{
    /// <summary>
    /// This message class creates a broadcase query request of binary format according to the specification 
    /// of Device Search(S7-Project Guideline Ethernet Device Search)
    /// </summary>
    public class IpLessQueryRequest : IpLessMessage
    {
        /// <summary>
        /// Query frame layout: op code 0x35, byte 0x01, then the target MAC bytes as given, with no
        /// length check.
        /// </summary>
        public IpLessQueryRequest(IEnumerable<byte> macAddress)
            :
            base(new byte[] {0x35, 0x01 }.Concat(macAddress).ToArray())
        {
        }
    }
}
