using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices.MCCB;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    /// <summary>
    /// This event is logged when the upper limit is violated.
    /// </summary>
    public class LimitViolationUpperThreshold : SnGEvent, ISnGEvent
    {
        /// <summary>
        /// Returns an id of the event.
        /// </summary>
        EventId ISnGEvent.Id
        {
            // The id and the mnemonic for a violated upper limit.
            get { return EventId.LimitViolationUpperThreshold; }
        }

        /// <summary>
        /// This event information constant.
        /// </summary>
        string ISnGEvent.Mnemonic
        {
            get { return "LIMIT_VIOLATION_UPPER_THRESHOLD"; }
        }

        /// <summary>
        /// Returns the list of the sizes of the escort values.
        /// </summary>
        /// <returns>A list where every item represents the size of one event item.
        /// No value means that all escort values have been read.
        /// An exception is thrown if more values have been read.</returns>
        public int[] GetSizesOfParameter()
        {
            // Six 4-byte values. Index 0 is the float value, index 3 the channel source id and
            // index 5 the status.
            return new[] { 4, 4, 4, 4, 4, 4 };
        }

        /// <summary>
        /// Returns the description of the event.
        /// </summary>
        /// <param name="entry">The event message log entry. To access escort values use entry.EscortValues property.</param>
        public string GetText(MessageLogEntry entry)
        {

            // Values at indexes 1, 2 and 4 are read but not shown in this text.
            var status = entry.EscortValues[5].ToUInt();
            var process = entry.EscortValues[3].ToUInt();
            var channelName = GetChannelName(process);
            // The channel is looked up a second time here, and a missing channel reaches the value
            // formatter as null.
            var value = GetChannelValue(GetChannel(process), entry.EscortValues[0].ToFloat());
            // The status goes to placeholder 0, the channel name to 1 and the value to 2, matching
            // the lower-threshold text.
            return string.Format(BDSMessages.EventLimitViolationUpperThreshold, 
                    status, 
                    channelName,
                    value);
        }
    }
}
