using System;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices.MCCB;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
	/// <summary>
	/// This event plugin handles device's property change.
	/// </summary>
	public class ConfigurationChanged : SnGEvent, ISnGEvent
	{
		/// <summary>
		/// Returns an id of the event.
		/// </summary>
		EventId ISnGEvent.Id
		{
			// The id and the mnemonic for a changed device property.
			get { return EventId.ConfigurationChanged; }
		}

		/// <summary>
		/// This event information constant.
		/// </summary>
		string ISnGEvent.Mnemonic
		{
			get { return "CONFIGURATION_CHANGED"; }
		}

		/// <summary>
		/// Returns the list of the sizes of the escort values.
		/// </summary>
		/// <returns>A list where every item represents the size of one event item.
		/// No value means that all escort values have been read.
		/// An exception is thrown if more values have been read.</returns>
		public int[] GetSizesOfParameter()
		{
            // One 2-byte value holding the source id of the property that changed.
            return new[] { 2 };
        }

		/// <summary>
		/// Returns the description of the event.
		/// </summary>
		/// <param name="entry">The event message log entry. To access escort values use entry.EscortValues property.</param>
		public string GetText(MessageLogEntry entry)
		{				
            // The property is looked up by source id, in the MCCB set first. An unknown id shows
            // "?".
            var propertyName = GetPropertyName(entry.EscortValues[0].ToUShort());
            return String.Format(BDSMessages.EventConfigurationChanged, propertyName);
		}
	}
}
