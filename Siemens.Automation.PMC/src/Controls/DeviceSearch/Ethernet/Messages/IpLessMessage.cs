/*
 * Shared base of the message classes: byte 0 is the opcode, byte 1 the opcode version and the next
 * six bytes the MAC address. Short input yields a zero opcode or version and a shorter MAC instead
 * of an exception. Subclasses that keep their raw bytes override GetBinary, and the rest send only
 * the rebuilt header.
 */
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet;
using Siemens.Automation.PMC.Utils;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages
{
    public abstract class IpLessMessage : IIpLessMessage
    {
        public byte OpCode { get; private set; }

        public byte OpCodeVersion { get; private set; }

        public byte[] MacAddress { get; private set; }

        /// <summary>
        /// Text form of the MAC, which the controller uses to look up pending address changes.
        /// </summary>
        public string MacAddressString {
            get {
                return TransportValueConverter.TransportValueToMACAddress(MacAddress);
            }
        }

        protected IpLessMessage(byte[] bytes)
        {
            OpCode = bytes.Length > 0 ? bytes[0] : (byte)0;
            OpCodeVersion = bytes.Length > 1 ? bytes[1] : (byte)0;
            MacAddress = bytes.Skip(2).Take(6).ToArray();
        }

        public virtual byte[] GetBinary()
        {
            return new[]
            {
                OpCode,
                OpCodeVersion
            }.Concat(MacAddress).ToArray();
        }
    }
}
