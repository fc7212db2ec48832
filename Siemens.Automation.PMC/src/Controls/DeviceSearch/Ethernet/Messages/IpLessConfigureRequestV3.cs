/*
 * Builds the version 3 configure request as a fixed 24-byte frame. It holds the header in bytes
 * 0–1, the old MAC at 2–7, the new IP at 8–11, the netmask at 12–15, the gateway at 16–19 and
 * zeros at 20–23.
 */
using System;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages
{
    internal class IpLessConfigureRequestV3 : IpLessMessage
    {
        private readonly byte[] m_Binary;

        /// <summary>
        /// The header fields come from the literal bytes passed to the base, not from the query
        /// response.
        /// </summary>
        public IpLessConfigureRequestV3(IIpLessMessage queryResponse, IpLessDevice.ChangeAddressData changeAddressData) : base(new byte[] { 66, 3 }.Concat(changeAddressData.OldAddress.MacAddress).ToArray())
        {
            m_Binary = new byte[24];
            m_Binary[0] = OpCode;
            m_Binary[1] = OpCodeVersion;
            Array.Copy(changeAddressData.OldAddress.MacAddress, 0, m_Binary, 2, 6);
            Array.Copy(changeAddressData.NewAddress.IpAddress.GetAddressBytes(), 0, m_Binary, 8, 4);
            Array.Copy(changeAddressData.NewAddress.NetMask.GetAddressBytes(), 0, m_Binary, 12, 4);
            Array.Copy(changeAddressData.NewAddress.GatewayAddress.GetAddressBytes(), 0, m_Binary, 16, 4);
            Array.Copy(new byte[4], 0, m_Binary, 20, 4);
        }

        public override byte[] GetBinary()
        {
            return m_Binary;
        }
    }
}
