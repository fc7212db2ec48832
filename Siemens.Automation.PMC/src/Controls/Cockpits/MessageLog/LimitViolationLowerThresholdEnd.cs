using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices.MCCB;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
	/// <summary>
	/// This event is logged when lower limit violation ceased.
	/// </summary>
	public class LimitViolationLowerThresholdEnd : SnGEvent, ISnGEvent
	{
		/// <summary>
		/// Returns an id of the event.
		/// </summary>
		EventId ISnGEvent.Id
		{
			// The id and the mnemonic for the end of a lower limit violation.
			get { return EventId.LimitViolationLowerThresholdEnd; }
		}

		/// <summary>
		/// This event information constant.
		/// </summary>
		string ISnGEvent.Mnemonic
		{
			get { return "LIMIT_VIOLATION_LOWER_THRESHOLD_END"; }
		}

		/// <summary>
		/// Returns the list of the sizes of the escort values.
		/// </summary>
		/// <returns>A list where every item represents the size of one event item.
		/// No value means that all escort values have been read.
		/// An exception is thrown if more values have been read.</returns>
		public int[] GetSizesOfParameter()
		{
            // The same six 4-byte layout as the violation event itself.
            return new[] { 4, 4, 4, 4, 4, 4 };
        }

		/// <summary>
		/// Returns the description of the event.
		/// </summary>
		/// <param name="entry">The event message log entry. To access escort values use entry.EscortValues property.</param>
		public string GetText(MessageLogEntry entry)
		{
            var status = entry.EscortValues[5].ToUInt();
            var process = entry.EscortValues[3].ToUInt();
            var channelName = GetChannelName(process);
            // The value comes from index 0, and its formatting follows the channel found for the
            // source id at index 3.
            var value = GetChannelValue(GetChannel(process), entry.EscortValues[0].ToFloat());

            // Unlike the other limit texts, the entry's reference goes to placeholder 2 and the
            // value moves to placeholder 3.
            return string.Format(BDSMessages.EventLimitViolationLowerThresholdEnd, 
                    status, 
                    channelName,
					entry.Reference,  
                    value);
		}
	}
}
