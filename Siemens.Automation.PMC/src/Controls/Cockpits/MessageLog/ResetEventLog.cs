/*
 * Binds the RESET_EVENTLOG mnemonic to its event id and yields one localized BDSMessages text for
 * every entry.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    using Siemens.Automation.PMC.Business.Devices.BDS;

    public class ResetEventLog : SnGEvent, ISnGEvent
    {
        EventId ISnGEvent.Id
        {
            get
            {
                return EventId.ResetEventLog;
            }
        }

        string ISnGEvent.Mnemonic
        {
            get
            {
                return "RESET_EVENTLOG";
            }
        }

        public int[] GetSizesOfParameter()
        {
            // No parameters are declared, so GetText has nothing to read from the entry.
            return new int[] {};
        }

        public string GetText(MessageLogEntry entry)
        {
            return BDSMessages.EventResetEventLog;
        }
    }
}
