using Siemens.Automation.PMC.Business.Devices.BDS;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    /// <summary>
    /// This event is logged when breaker configuration has been included.
    /// </summary>
    public class BreakerConfigInclude : SnGEvent, ISnGEvent
    {
        /// <summary>
        /// Returns an id of the event.
        /// </summary>
        EventId ISnGEvent.Id
        {
            // The id and the mnemonic for including a breaker in the configuration.
            get { return EventId.BreakerConfigInclude; }
        }

        /// <summary>
        /// This event information constant.
        /// </summary>
        string ISnGEvent.Mnemonic
        {
            get { return "BREAKERCONFIG_INCLUDE"; }
        }

        /// <summary>
        /// Returns the list of the sizes of the escort values.
        /// </summary>
        /// <returns>A list where every item represents the size of one event item.
        /// No value means that all escort values have been read.
        /// An exception is thrown if more values have been read.</returns>
        public int[] GetSizesOfParameter()
        {
            // The layout is the same as exclusion: two 2-byte values, then the id block, with the
            // ids at indexes 4 and 5.
            return new int[] { 2, 2, 20, 16, 32, 22 };
        }

        /// <summary>
        /// Returns the description of the event.
        /// </summary>
        /// <param name="entry">The event message log entry. To access escort values use entry.EscortValues property.</param>
        public string GetText(MessageLogEntry entry)
        {
            // If the size list changes, these indexes must be changed with it.
            return GetTextBreakerId(entry, 4, 5, BDSMessages.EventBreakerConfigInclude, BDSMessages.EventBreakerConfigIncludeWithId);
        }
    }
}
