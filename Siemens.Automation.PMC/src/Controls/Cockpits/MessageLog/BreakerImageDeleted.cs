/*
 * Maps the BREAKER_IMAGE_DELETED event to its id, four parameter sizes and a log text, which comes
 * from the base class helper with no local decoding of the entry.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    using Siemens.Automation.PMC.Business.Devices.BDS;

    public class BreakerImageDeleted : SnGEvent, ISnGEvent
    {
        EventId ISnGEvent.Id
        {
            get
            {
                return EventId.BreakerImageDeleted;
            }
        }

        string ISnGEvent.Mnemonic
        {
            get
            {
                return "BREAKER_IMAGE_DELETED";
            }
        }

        public int[] GetSizesOfParameter()
        {
            return new int[] {20, 16, 32, 22};
        }

        public string GetText(MessageLogEntry entry)
        {
            // The helper gets the numbers 2 and 3 plus two formats, one plain and one with an id;
            // which format it picks is decided there.
            return GetTextBreakerId(entry, 2, 3, BDSMessages.EventBreakerImageDeleted,
                BDSMessages.EventBreakerImageDeletedWithId);
        }
    }
}
