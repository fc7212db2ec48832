using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using TripLogReason = Siemens.Automation.PMC.Business.Devices.TripLogReason;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
	/// <summary>
	/// This event is logged when a breaker is tripped.
	/// </summary>
	public class BreakerTripped : SnGEvent, ISnGEvent
	{
		/// <summary>
		/// Returns an id of the event.
		/// </summary>
		EventId ISnGEvent.Id
		{
			// This id and mnemonic mark a trip event carrying a 1-byte trip reason.
			get { return EventId.BreakerTripped; }
		}

		/// <summary>
		/// This event information constant.
		/// </summary>
		string ISnGEvent.Mnemonic
		{
			get { return "BREAKER_TRIPPED"; }
		}

		/// <summary>
		/// Returns the list of the sizes of the escort values.
		/// </summary>
		/// <returns>A list where every item represents the size of one event item.
		/// No value means that all escort values have been read.
		/// An exception is thrown if more values have been read.</returns>
		public int[] GetSizesOfParameter()
		{
            // One byte holding the encoded trip reason, which is used only when no trip log entry
            // is attached.
            return new[] { 1 };
        }

		/// <summary>
		/// Returns the description of the event.
		/// </summary>
		/// <param name="entry">The event message log entry. To access escort values use entry.EscortValues property.</param>
		public string GetText(MessageLogEntry entry)
		{
            // A linked trip log entry is preferred over the escort byte because it also carries
            // the test-trip selector.
            TripLogEntry tripLogEntry = entry.ReferenceEntry as TripLogEntry;
            if (tripLogEntry != null)
            {
                return GetTextBreakerTripped(tripLogEntry.Reason, tripLogEntry.Selector.IsTestTripSet());
            }

			// Without a trip log entry, a test trip cannot be detected, so the plain wording is
			// always used here.
			return GetTextBreakerTripped(entry.EscortValues[0].ToTripLogReason(), false);
		}
	}
}
