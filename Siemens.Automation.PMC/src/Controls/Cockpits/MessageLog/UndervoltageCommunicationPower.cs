using Siemens.Automation.PMC.Business.Devices.BDS;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    /// <summary>
    /// This event is logged UnderVoltage occurs in breaker's communication power.
    /// </summary>
    public class UndervoltageCommunicationPower : SnGEvent, ISnGEvent
    {
        /// <summary>
        /// Returns an id of the event.
        /// </summary>
        EventId ISnGEvent.Id
        {
            // The id and the mnemonic for communication-power undervoltage.
            get { return EventId.UndervoltageCommunicationPower; }
        }

        /// <summary>
        /// This event information constant.
        /// </summary>
        string ISnGEvent.Mnemonic
        {
            get { return "UNDERVOLTAGE_COMMUNICATION_POWER"; }
        }

        /// <summary>
        /// Returns the list of the sizes of the escort values.
        /// </summary>
        /// <returns>A list where every item represents the size of one event item.
        /// No value means that all escort values have been read.
        /// An exception is thrown if more values have been read.</returns>
        public int[] GetSizesOfParameter()
        {
            // Two 4-byte values are read so that the entry is fully consumed. They do not appear
            // in the message.
            return new int[] { 4, 4 };
        }

        /// <summary>
        /// Returns the description of the event.
        /// </summary>
        /// <param name="entry">The event message log entry. To access escort values use entry.EscortValues property.</param>
        public string GetText(MessageLogEntry entry)
        {
            // No arguments are passed, so any placeholder in the resource text would throw a
            // FormatException.
            return string.Format(BDSMessages.EventUndervoltageCommunicationPower);
        }
    }
}
