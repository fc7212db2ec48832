using Siemens.Automation.PMC.Business.Devices.BDS;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    /// <summary>
    /// This event is logged when breaker configuration has been excluded.
    /// </summary>
    public class BreakerConfigExclude : SnGEvent, ISnGEvent
    {
        /// <summary>
        /// Returns an id of the event.
        /// </summary>
        EventId ISnGEvent.Id
        {
            // The id and the mnemonic for excluding a breaker from the configuration.
            get { return EventId.BreakerConfigExclude; }
        }

        /// <summary>
        /// This event information constant.
        /// </summary>
        string ISnGEvent.Mnemonic
        {
            get { return "BREAKERCONFIG_EXCLUDE"; }
        }

        /// <summary>
        /// Returns the list of the sizes of the escort values.
        /// </summary>
        /// <returns>A list where every item represents the size of one event item.
        /// No value means that all escort values have been read.
        /// An exception is thrown if more values have been read.</returns>
        public int[] GetSizesOfParameter()
        {
            // Two 2-byte values come before the breaker id block, which moves the plant id and the
            // location id to indexes 4 and 5.
            return new int[] { 2, 2, 20, 16, 32, 22 };
        }

        /// <summary>
        /// Returns the description of the event.
        /// </summary>
        /// <param name="entry">The event message log entry. To access escort values use entry.EscortValues property.</param>
        public string GetText(MessageLogEntry entry)
        {
            // Indexes 4 and 5 follow from the two leading 2-byte values in the size list above.
            return GetTextBreakerId(entry, 4, 5, BDSMessages.EventBreakerConfigExclude, BDSMessages.EventBreakerConfigExcludeWithId);
        }
    }
}
