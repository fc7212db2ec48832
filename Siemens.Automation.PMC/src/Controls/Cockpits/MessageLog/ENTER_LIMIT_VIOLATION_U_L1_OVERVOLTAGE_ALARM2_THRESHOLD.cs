/*
 * Maps the L1 overvoltage Alarm2 threshold event to its id and mnemonic, declares no parameters,
 * and renders one fixed English sentence.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public class ENTER_LIMIT_VIOLATION_U_L1_OVERVOLTAGE_ALARM2_THRESHOLD : SnGEvent, ISnGEvent
    {
        EventId ISnGEvent.Id
        {
            get
            {
                return EventId.ENTER_LIMIT_VIOLATION_U_L1_OVERVOLTAGE_ALARM2_THRESHOLD;
            }
        }

        string ISnGEvent.Mnemonic
        {
            get
            {
                return "ENTER_LIMIT_VIOLATION_U_L1_OVERVOLTAGE_ALARM2_THRESHOLD";
            }
        }

        public int[] GetSizesOfParameter()
        {
            // The array is empty, and GetText reads nothing from the entry.
            return new int[] {};
        }

        public string GetText(MessageLogEntry entry)
        {
            // Fixed literal; string.Format without arguments leaves it unchanged, and it is not
            // localized.
            return string.Format("Overvoltage threshold Alarm2");
        }
    }
}
