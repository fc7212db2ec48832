using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices.MCCB;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    /// <summary>
    /// This event is logged when lower limit has been violated.
    /// </summary>
    public class LimitViolationLowerThreshold : SnGEvent, ISnGEvent
    {
        /// <summary>
        /// Returns an id of the event.
        /// </summary>
        EventId ISnGEvent.Id
        {
            // The id and the mnemonic for a violated lower limit.
            get { return EventId.LimitViolationLowerThreshold; }
        }

        /// <summary>
        /// This event information constant.
        /// </summary>
        string ISnGEvent.Mnemonic
        {
            get { return "LIMIT_VIOLATION_LOWER_THRESHOLD"; }
        }

        /// <summary>
        /// Returns the list of the sizes of the escort values.
        /// </summary>
        /// <returns>A list where every item represents the size of one event item.
        /// No value means that all escort values have been read.
        /// An exception is thrown if more values have been read.</returns>
        public int[] GetSizesOfParameter()
        {
            // Six 4-byte values. This method reads index 0 as the measured float, index 3 as the
            // channel source id and index 5 as the status.
            return new[] { 4, 4, 4, 4, 4, 4 };
        }

        /// <summary>
        /// Returns the description of the event.
        /// </summary>
        /// <param name="entry">The event message log entry. To access escort values use entry.EscortValues property.</param>
        public string GetText(MessageLogEntry entry)
        {
            // The status goes to placeholder 0, the channel name to 1 and the formatted value to
            // 2.
            var status = entry.EscortValues[5].ToUInt();
            var process = entry.EscortValues[3].ToUInt();
            // An unknown source id gives "?" as the name, and the value is then formatted with a
            // null channel.
            var channelName = GetChannelName(process);
            // The raw float is formatted the way the channel is shown online, for example with its
            // unit.
            var value = GetChannelValue(GetChannel(process), entry.EscortValues[0].ToFloat());
           return string.Format(BDSMessages.EventLimitViolationLowerThreshold, status, 
                   channelName, 
                   value);
        }
    }
}
