/*
 * Adds the second PROFINET slot as the last fallback, after the main and slot 1 MAC checks; the
 * first match decides which subnet and gateway are copied. The PROFINET test is repeated because a
 * false from the base can mean either a non-PROFINET handle or a slot 1 mismatch.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    internal class SetTcpCommunicationParametersTwoSlots : SetTcpCommunicationParametersOneSlot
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

            if (HandleMacAddressMatchesParameter(device, "Slot2_PROFINET_MACAddress_1"))
            {
                SetHandleTcpCommunicationFromParameters(device,
                    "Slot2_PROFINET_Subnet", "Slot2_PROFINET_Gateway");

                return true;
            }

            return false;
        }
    }
}
