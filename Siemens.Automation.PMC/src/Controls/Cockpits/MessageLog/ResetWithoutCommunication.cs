/*
 * Binds the RESET_WITHOUT_COMMUNICATION mnemonic to its event id and returns a single localized
 * BDSMessages text, independent of the entry.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    using Siemens.Automation.PMC.Business.Devices.BDS;

    public class ResetWithoutCommunication : SnGEvent, ISnGEvent
    {
        EventId ISnGEvent.Id
        {
            get
            {
                return EventId.ResetWithoutCommunication;
            }
        }

        string ISnGEvent.Mnemonic
        {
            get
            {
                return "RESET_WITHOUT_COMMUNICATION";
            }
        }

        public int[] GetSizesOfParameter()
        {
            // No parameters are declared, and the entry passed to GetText is never read.
            return new int[] {};
        }

        public string GetText(MessageLogEntry entry)
        {
            return BDSMessages.EventResetWithoutCommunication;
        }
    }
}
