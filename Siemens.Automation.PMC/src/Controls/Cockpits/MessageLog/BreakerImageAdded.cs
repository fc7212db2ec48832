using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices.MCCB;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    /// <summary>
    /// This event is logged when breaker's image is added.
    /// </summary>
    public class BreakerImageAdded : SnGEvent, ISnGEvent
    {
        /// <summary>
        /// Returns an id of the event.
        /// </summary>
        EventId ISnGEvent.Id
        {
            // The id and the mnemonic for the image-added event.
            get { return EventId.BreakerImageAdded; }
        }

        /// <summary>
        /// This event information constant.
        /// </summary>
        string ISnGEvent.Mnemonic
        {
            get { return "BREAKER_IMAGE_ADDED"; }
        }

        /// <summary>
        /// Returns the list of the sizes of the escort values.
        /// </summary>
        /// <returns>A list where every item represents the size of one event item.
        /// No value means that all escort values have been read.
        /// An exception is thrown if more values have been read.</returns>
        public int[] GetSizesOfParameter()
        {
            // The same four-value layout as the activation events. The ids are at indexes 2 and 3.
            return new[] { 20, 16, 32, 22 };
        }

        /// <summary>
        /// Returns the description of the event.
        /// </summary>
        /// <param name="entry">The event message log entry. To access escort values use entry.EscortValues property.</param>
        public string GetText(MessageLogEntry entry)
        {
            // The id text is used only when at least one of the plant and location ids is not
            // blank.
            return GetTextBreakerId(entry, 2, 3, BDSMessages.EventBreakerImageAdded, BDSMessages.EventBreakerImageAddedWithId);
        }
    }
}
