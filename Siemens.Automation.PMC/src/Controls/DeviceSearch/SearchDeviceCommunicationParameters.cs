/*
 * Moves communication settings between a device's parameter-set properties, looked up by compare
 * id, and its handle's Communication object. CopyProfinetParametersFromHandle writes handle values
 * into properties. The other copy methods read properties into Communication and skip any id whose
 * property is absent. CopyCommunicationParameters picks which of those to run from the slot values
 * and device type, leaving a channel kind alone when the handle already uses it.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.DeviceSearch
{
    internal class SearchDeviceCommunicationParameters
    {
        /// <summary>
        /// Writes the handle's TCP host, subnet, gateway and MAC into the given properties. Unlike
        /// the copy-from methods, there is no null check here, so each compare id must resolve to a
        /// property.
        /// </summary>
        internal static void CopyProfinetParametersFromHandle(IProjectItemHandle handle, string addressCompareId, string subnetCompareId, string gatewayCompareId, string macCompareId)
        {
            var newPropertyAddress = GetProperty(handle, addressCompareId);
            newPropertyAddress.SetValue(handle.Communication.Tcp.HostAddress.IpAddress);
            var newPropertySubnet = GetProperty(handle, subnetCompareId);
            newPropertySubnet.SetValue(handle.Communication.Tcp.SubnetMask);
            var newPropertyGateway = GetProperty(handle, gatewayCompareId);
            newPropertyGateway.SetValue(handle.Communication.Tcp.Gateway);
            var newPropertyMac = GetProperty(handle, macCompareId);
            newPropertyMac.SetValue(handle.Communication.Tcp.MacAddress);
        }

        internal static Siemens.Automation.PMC.Business.Properties.IProperty GetProperty(IProjectItemHandle handle, string compareId)
        {
            // Each call repeats the lookup in the body's parameter set; callers look up each id
            // twice, once to test and once to read.
            return handle.GetBody().ParameterSetProperties.GetByCompareId<Siemens.Automation.PMC.Business.Properties.IProperty>(compareId);
        }
        internal static void CopyEthernetCommunicationParametersFromDevice(IProjectItemHandle handle, string addressCompareId, string subNetMaskCompareId, string gatewayCompareId, string macAddressCompareId, string protocolCompareId)
        {
            if (GetProperty(handle, addressCompareId) != null)
            {
                // The stored value is turned into text, parsed by IPAddressConverter, and wrapped
                // as a host address. Subnet and gateway below go the same way without the wrapper.
                handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress((System.Net.IPAddress)(new IPAddressConverter().ConvertFrom(GetProperty(handle, addressCompareId).Value.ToString())));
            }
            if (GetProperty(handle, subNetMaskCompareId) != null)
            {
                handle.Communication.Tcp.SubnetMask = (System.Net.IPAddress)(new IPAddressConverter().ConvertFrom(GetProperty(handle, subNetMaskCompareId).Value.ToString()));
            }
            if (GetProperty(handle, gatewayCompareId) != null)
            {
                handle.Communication.Tcp.Gateway = (System.Net.IPAddress)(new IPAddressConverter().ConvertFrom(GetProperty(handle, gatewayCompareId).Value.ToString()));
            }
            if (GetProperty(handle, macAddressCompareId) != null)
            {
                // The MAC address is copied as the property's text, without parsing.
                handle.Communication.Tcp.MacAddress = GetProperty(handle, macAddressCompareId).Value.ToString();
            }
            if (GetProperty(handle, protocolCompareId) != null)
            {
                handle.Communication.Tcp.Protocol = EthernetProtocolExtensions.FromStorageString(GetProperty(handle, protocolCompareId).Value.ToString());
            }
        }
        internal static void CopySerialCommunicationParametersFromDevice(IProjectItemHandle handle, string addressCompareId, string baudrateCompareId, string formatCompareId, string protocolCompareId)
        {
            if (GetProperty(handle, addressCompareId) != null)
            {
                // Each property value is converted to the Communication field's type with its own
                // conversion helper: integer, baud rate, bit settings or serial protocol.
                handle.Communication.ModbusAddress = GetProperty(handle, addressCompareId).Value.ToInt();
            }
            if (GetProperty(handle, baudrateCompareId) != null)
            {
                handle.Communication.Rs485.BaudRate = GetProperty(handle, baudrateCompareId).Value.ToBaudRate();
            }
            if (GetProperty(handle, formatCompareId) != null)
            {
                handle.Communication.Rs485.Format = GetProperty(handle, formatCompareId).Value.ToBitSettings();
            }
            if (GetProperty(handle, protocolCompareId) != null)
            {
                handle.Communication.Rs485.Protocol = GetProperty(handle, protocolCompareId).Value.ToSerialProtocol();
            }
        }



        internal static void CopyCommunicationParameters(IProjectItemHandle handle)
        {
            // Slot value 2 is paired with the PROFIBUS address properties. Sentron3VL and 3WL
            // devices always read the Slot1 PROFIBUS address, whatever their slot value.
            if (!handle.Communication.IsProfibus)
            {
                if (handle.Communication.Slot1 == 2 || handle.TypeId == TypeId.Sentron3VL || handle.TypeId == TypeId.Sentron3WL)
                {
                    CopyProfibusCommunicationParametersFromDevice(handle, "Slot1_PROFIBUSAddress");
                }
                if (handle.Communication.Slot2 == 2)
                {
                    CopyProfibusCommunicationParametersFromDevice(handle, "Slot2_PROFIBUSAddress");
                }
            }
            if (!handle.Communication.IsRs485)
            {
                // Slot value 1 is paired with the RS485 properties, and Sentron3VL and 3WL again
                // always use Slot1.
                if (handle.Communication.Slot1 == 1 || handle.TypeId == TypeId.Sentron3VL || handle.TypeId == TypeId.Sentron3WL)
                {
                    if (handle.TypeId.IsBds())
                    {
                        // BDS types pass an empty id in place of Slot1_RS485_Address; the baud
                        // rate, format and protocol ids are the same as for other types.
                        CopySerialCommunicationParametersFromDevice(handle, "", "Slot1_RS485_BaudRate", "Slot1_RS485_BitSettings", "Slot1_RS485_Protocol");
                    }
                    else
                    {
                        CopySerialCommunicationParametersFromDevice(handle, "Slot1_RS485_Address", "Slot1_RS485_BaudRate", "Slot1_RS485_BitSettings", "Slot1_RS485_Protocol");
                    }
                }
                if (handle.Communication.Slot2 == 1)
                {
                    CopySerialCommunicationParametersFromDevice(handle, "Slot2_RS485_Address", "Slot2_RS485_BaudRate", "Slot2_RS485_BitSettings", "Slot2_RS485_Protocol");
                }
            }

            if (!handle.Communication.IsTcp)
            {
                // Ethernet settings use compare ids without a slot prefix.
                CopyEthernetCommunicationParametersFromDevice(handle, "IPAddress", "SubnetMask", "Gateway", "MACAddress", "Protocol");
            }
        }

        internal static void CopyProfibusCommunicationParametersFromDevice(IProjectItemHandle handle, string compareId)
        {
            if (GetProperty(handle, compareId) != null)
            {
                handle.Communication.Profibus.Address = GetProperty(handle, compareId).Value.ToInt();
            }
        }
    }
}
