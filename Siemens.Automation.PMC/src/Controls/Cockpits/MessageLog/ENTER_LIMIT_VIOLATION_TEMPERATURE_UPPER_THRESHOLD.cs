/*
 * Maps the average-temperature upper-threshold event to its id and mnemonic and declares four
 * parameters of size 4, but renders one fixed English sentence that ignores the entry.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public class ENTER_LIMIT_VIOLATION_TEMPERATURE_UPPER_THRESHOLD : SnGEvent, ISnGEvent
    {
        EventId ISnGEvent.Id
        {
            get
            {
                return EventId.ENTER_LIMIT_VIOLATION_TEMPERATURE_UPPER_THRESHOLD;
            }
        }

        string ISnGEvent.Mnemonic
        {
            get
            {
                return "ENTER_LIMIT_VIOLATION_TEMPERATURE_UPPER_THRESHOLD";
            }
        }

        public int[] GetSizesOfParameter()
        {
            return new int[] {4,4,4,4};
        }

        public string GetText(MessageLogEntry entry)
        {
            // string.Format with no arguments returns the literal unchanged; the text is not taken
            // from a localized resource.
            return string.Format("Threshold of average device temperature exceeded");
        }
    }
}
