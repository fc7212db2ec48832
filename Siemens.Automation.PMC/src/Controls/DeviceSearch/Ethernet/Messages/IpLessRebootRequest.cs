using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages
{
    /// <summary>
    /// This message class defines a Reboot request of binary format according to the specification 
    /// of Device Search(S7-Project Guideline Ethernet Device Search)
    /// </summary>
    internal class IpLessRebootRequest : IpLessMessage
    {
        /// <summary>
        /// Reboot frame layout: op code 0x44, byte 0x01, then the target MAC bytes as given.
        /// </summary>
        internal IpLessRebootRequest(IEnumerable<byte> macAddress)
            :
            base(new byte[] { OpCodes.RebootRequest, 0x01 }.Concat(macAddress).ToArray())
        {
        }
    }
}
