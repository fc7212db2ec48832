/*
 * Builds the version 1 configure request, which gives a device identified by its old MAC a new IP
 * address, netmask and gateway. The frame reuses the device's query response as a template and
 * overwrites its address fields.
 */
using System;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages
{
    internal class IpLessConfigureRequest : IpLessMessage
    {
        private readonly byte[] m_Binary;

        public IpLessConfigureRequest(IIpLessMessage queryResponse, IpLessDevice.ChangeAddressData changeAddressData) : base(new byte[] { OpCodes.ConfigureRequest, 1 }.Concat(changeAddressData.OldAddress.MacAddress).ToArray())
        {
            // Keeps up to 132 bytes of the response and zero-pads shorter ones to 32 so every
            // field below fits; for example, a 20-byte response grows to 32.
            m_Binary = queryResponse.GetBinary().Take(132).ToArray();
            if (m_Binary.Length < 32) {
                Array.Resize(ref m_Binary, 32);
            }
            m_Binary[0] = OpCode;
            m_Binary[1] = OpCodeVersion;
            Array.Copy(changeAddressData.OldAddress.MacAddress, 0, m_Binary, 14, 6);
            Array.Copy(changeAddressData.NewAddress.IpAddress.GetAddressBytes(), 0, m_Binary, 20, 4);
            Array.Copy(changeAddressData.NewAddress.NetMask.GetAddressBytes(), 0, m_Binary, 24, 4);
            Array.Copy(changeAddressData.NewAddress.GatewayAddress.GetAddressBytes(), 0, m_Binary, 28, 4);
            // Bytes 8 to 13 are cleared.
            Array.Copy(new byte[6], 0, m_Binary, 8, 6);
        }

        public override byte[] GetBinary()
        {
            return m_Binary;
        }
    }
}
