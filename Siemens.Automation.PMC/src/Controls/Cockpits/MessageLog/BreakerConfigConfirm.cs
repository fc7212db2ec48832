using Siemens.Automation.PMC.Business.Devices.BDS;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    /// <summary>
    /// This event is logged when the configuration is confirmed.
    /// </summary>
    public class BreakerConfigConfirm : SnGEvent, ISnGEvent
    {
        /// <summary>
        /// Returns an id of the event.
        /// </summary>
        EventId ISnGEvent.Id
        {
            // The id and the mnemonic for a confirmed breaker configuration.
            get { return EventId.BreakerConfigConfirm; }
        }

        /// <summary>
        /// This event information constant.
        /// </summary>
        string ISnGEvent.Mnemonic
        {
            get { return "BREAKERCONFIG_CONFIRM"; }
        }

        /// <summary>
        /// Returns the list of the sizes of the escort values.
        /// </summary>
        /// <returns>A list where every item represents the size of one event item.
        /// No value means that all escort values have been read.
        /// An exception is thrown if more values have been read.</returns>
        public int[] GetSizesOfParameter()
        {
            // One byte is declared so that it is consumed. The message does not use it.
            return new int[] { 1 };
        }

        /// <summary>
        /// Returns the description of the event.
        /// </summary>
        /// <param name="entry">The event message log entry. To access escort values use entry.EscortValues property.</param>
        public string GetText(MessageLogEntry entry)
        {
            // The text is fixed whatever that byte holds.
            return BDSMessages.EventBreakerConfigConfirm;
        }
    }
}
