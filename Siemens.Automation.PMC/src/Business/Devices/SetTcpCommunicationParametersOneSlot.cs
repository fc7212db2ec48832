/*
 * Extends the MAC check to the first PROFINET slot. When the base check fails on a PROFINET handle
 * and the slot 1 MAC address matches, the slot 1 subnet and gateway are copied. The base returns
 * true for non-TCP handles, so the slot check runs only for TCP ones.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    internal class SetTcpCommunicationParametersOneSlot : SetTcpCommunicationParameters
    {
        internal override bool Set(Device device)
        {
            if (base.Set(device))
            {
                return true;
            }

            if (!device.Handle.Communication.IsProfinet)
            {
                return false;
            }

            if (HandleMacAddressMatchesParameter(device, "Slot1_PROFINET_MACAddress_1"))
            {
                SetHandleTcpCommunicationFromParameters(device,
                    "Slot1_PROFINET_Subnet", "Slot1_PROFINET_Gateway");

                return true;
            }

            return false;
        }
    }
}
