/*
 * Copies the subnet mask and gateway from a device's parameter set into its TCP handle when the
 * parameter MAC address matches the handle's MAC address. Derived classes extend Set to the
 * PROFINET slot parameters. Set returns true for non-TCP handles, where nothing needs copying, and
 * false when no MAC address matches.
 */
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal class SetTcpCommunicationParameters
    {
        internal enum SlotPresent
        {
            NoSlot = 0,
            Slot1 = 1,
            Slot1And2 = 2
        }

        internal virtual bool Set(Device device)
        {
            if (!device.Handle.Communication.IsTcp)
            {
                return true;
            }

            if (HandleMacAddressMatchesParameter(device, "MACAddress"))
            {
                SetHandleTcpCommunicationFromParameters(device, 
                    "SubnetMask", "Gateway");

                return true;
            }

            return false;
        }

        protected static void SetHandleTcpCommunicationFromParameters(Device device, 
            string subnetMaskCompareId, string gatewayCompareId)
        {
            // Only the subnet mask and gateway are copied; the handle's IP address is left
            // unchanged.
            device.Handle.Communication.Tcp.SubnetMask =
                device.ParameterSetProperties.GetByCompareId<IProperty>(subnetMaskCompareId).Value.ToIPAddress();

            device.Handle.Communication.Tcp.Gateway =
                device.ParameterSetProperties.GetByCompareId<IProperty>(gatewayCompareId).Value.ToIPAddress();
        }

        protected static bool HandleMacAddressMatchesParameter(Device device, string macAddressCompareId)
        {
            // The property's string form is compared with ==, so any difference in case or
            // separators counts as a mismatch.
            string pmcMacAddress = device.ParameterSetProperties.GetByCompareId<IProperty>(macAddressCompareId).ToString();

            return pmcMacAddress == device.Handle.Communication.Tcp.MacAddress;
        }
    }
}
