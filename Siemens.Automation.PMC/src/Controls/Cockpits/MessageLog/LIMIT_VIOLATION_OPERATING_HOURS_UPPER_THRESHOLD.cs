/*
 * Maps the operating-hours upper-threshold event to its id and mnemonic, declaring two parameters
 * of size 8, and renders one fixed English sentence.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public class LIMIT_VIOLATION_OPERATING_HOURS_UPPER_THRESHOLD : SnGEvent, ISnGEvent
    {
        EventId ISnGEvent.Id
        {
            get
            {
                return EventId.LIMIT_VIOLATION_OPERATING_HOURS_UPPER_THRESHOLD;
            }
        }

        string ISnGEvent.Mnemonic
        {
            get
            {
                return "LIMIT_VIOLATION_OPERATING_HOURS_UPPER_THRESHOLD";
            }
        }

        public int[] GetSizesOfParameter()
        {
            return new int[] {8, 8};
        }

        public string GetText(MessageLogEntry entry)
        {
            // Neither declared parameter is read; the text is a literal rather than a BDSMessages
            // resource and is identical for every entry.
            return string.Format("Limit of operating hours exceeded");
        }
    }
}
