using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices.MCCB;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
	/// <summary>
	/// This event is logged when a breaker has been deactivated.
	/// </summary>
	public class BreakerDeactivated : SnGEvent, ISnGEvent
	{
		/// <summary>
		/// Returns an id of the event.
		/// </summary>
		EventId ISnGEvent.Id
		{
			// The id and the mnemonic for breaker deactivation.
			get { return EventId.BreakerDeactivated; }
		}

		/// <summary>
		/// This event information constant.
		/// </summary>
		string ISnGEvent.Mnemonic
		{
			get { return "BREAKER_DEACTIVATED"; }
		}

		/// <summary>
		/// Returns the list of the sizes of the escort values.
		/// </summary>
		/// <returns>A list where every item represents the size of one event item.
		/// No value means that all escort values have been read.
		/// An exception is thrown if more values have been read.</returns>
		public int[] GetSizesOfParameter()
		{
            // The same layout as activation: the values at indexes 2 and 3 hold the plant id and
            // the location id.
            return new[] { 20, 16, 32, 22 };
        }

		/// <summary>
		/// Returns the description of the event.
		/// </summary>
		/// <param name="entry">The event message log entry. To access escort values use entry.EscortValues property.</param>
		public string GetText(MessageLogEntry entry)
		{
            // When both ids are blank, or when fewer than four values were read, the text without
            // ids is used.
            return GetTextBreakerId(entry, 2, 3, BDSMessages.EventBreakerDeactivated, BDSMessages.EventBreakerDeactivatedWithId);
		}
	}
}
