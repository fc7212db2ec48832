/*
 * Parses a discover reply after its 8-byte header and exposes the values as device info for
 * Discovered events. The IP address, netmask and gateway start at bytes 8, 12 and 16. A 20-byte
 * ASCII order number starts at byte 20 and a 32-byte ASCII plant identifier at byte 40. Short
 * replies do not throw: missing address bytes read as zero and the strings come out shorter or
 * empty.
 */
using System;
using System.Net;
using System.Text;
using Siemens.Automation.PMC.Utils;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages
{
    public class IpLessDiscoverResponse : IpLessMessage, IIpLessDeviceInfo
    {
        private readonly byte[] m_Bytes;

        public IPAddress IpAddress { get; private set; }

        public IPAddress Netmask { get; private set; }

        public IPAddress Gateway { get; private set; }

        public string OrderNumber { get; private set; }

        public string PlantIdentifier { get; private set;  }

        public bool SubnetSameAsPC { get; set; }

        public int Role { get; }

        public IpLessDiscoverResponse(byte[] bytes) : base(bytes)
        {
            m_Bytes = bytes;
            int offset = 8;
            IpAddress = ReadAddress(bytes, offset);
            offset += 4;
            Netmask = ReadAddress(bytes, offset);
            offset += 4;
            Gateway = ReadAddress(bytes, offset);
            offset += 4;
            // Padding bytes within the 20 stay in the string and are not trimmed.
            OrderNumber = Encoding.ASCII.GetString(bytes.Skip(offset).Take(20).ToArray());
            offset += 20;
            PlantIdentifier = Encoding.ASCII.GetString(bytes.Skip(offset).Take(32).ToArray());
        }

        /// <summary>
        /// Each field ends with ", ", including the last.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            AddLine(stringBuilder, "IpAddress = ", IpAddress.ToString());
            AddLine(stringBuilder, "NetMask = ", Netmask.ToString());
            AddLine(stringBuilder, "Gateway = ", Gateway.ToString());
            AddLine(stringBuilder, "OrderNumber = ", OrderNumber);
            AddLine(stringBuilder, "PlantIdentifier = ", PlantIdentifier);
            return stringBuilder.ToString();
        }

        private static IPAddress ReadAddress(byte[] bytes, int offset)
        {
            byte[] address = new byte[4];
            if (bytes.Length > offset) {
                Array.Copy(bytes, offset, address, 0, Math.Min(4, bytes.Length - offset));
            }
            return new IPAddress(address);
        }

        private void AddLine(StringBuilder builder, string text, string value)
        {
            builder.Append(text);
            builder.Append(value);
            builder.Append(", ");
        }

        public override byte[] GetBinary()
        {
            return m_Bytes;
        }
    }
}
