using Siemens.Automation.PMC.Business.Devices.BDS;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
	/// <summary>
	/// This event is logged when a device enters into the update mode.
	/// </summary>
	public class DeviceUpdateModeEntered : SnGEvent, ISnGEvent
	{
		/// <summary>
		/// Returns an id of the event.
		/// </summary>
		EventId ISnGEvent.Id
		{
			// The id and the mnemonic must match the device's event numbering, or the wrong text
			// will be shown for this event.
			get { return EventId.DeviceUpdateModeEntered; }
		}

		/// <summary>
		/// This event information constant.
		/// </summary>
		string ISnGEvent.Mnemonic
		{
			get { return "DEVICE_UPDATE_MODE_ENTERED"; }
		}

		/// <summary>
		/// Returns the list of the sizes of the escort values.
		/// </summary>
		/// <returns>A list where every item represents the size of one event item.
		/// No value means that all escort values have been read.
		/// An exception is thrown if more values have been read.</returns>
		public int[] GetSizesOfParameter()
		{
			// This event carries no escort values, so the text is fixed.
			return new int[0];
		}

		/// <summary>
		/// Returns the description of the event.
		/// </summary>
		/// <param name="entry">The event message log entry. To access escort values use entry.EscortValues property.</param>
		public string GetText(MessageLogEntry entry)
		{
            return BDSMessages.EventDeviceUpdateModeEntered;
		}
	}
}
