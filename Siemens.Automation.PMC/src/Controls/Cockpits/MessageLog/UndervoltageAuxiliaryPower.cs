using Siemens.Automation.PMC.Business.Devices.BDS;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
	/// <summary>
	/// This event is logged when undervoltage occurs in the auxiliary power.
	/// </summary>
	public class UndervoltageAuxiliaryPower : SnGEvent, ISnGEvent
	{
		/// <summary>
		/// Returns an id of the event.
		/// </summary>
		EventId ISnGEvent.Id
		{
			// The id and the mnemonic for auxiliary undervoltage.
			get { return EventId.UndervoltageAuxiliaryPower; }
		}

		/// <summary>
		/// This event information constant.
		/// </summary>
		string ISnGEvent.Mnemonic
		{
			get { return "UNDERVOLTAGE_AUXILIARY_POWER"; }
		}

		/// <summary>
		/// Returns the list of the sizes of the escort values.
		/// </summary>
		/// <returns>A list where every item represents the size of one event item.
		/// No value means that all escort values have been read.
		/// An exception is thrown if more values have been read.</returns>
		public int[] GetSizesOfParameter()
		{
            // Two 4-byte values are declared so that the reader consumes them, although the text
            // below does not show them.
            return new[] { 4, 4 };
        }

		/// <summary>
		/// Returns the description of the event.
		/// </summary>
		/// <param name="entry">The event message log entry. To access escort values use entry.EscortValues property.</param>
		public string GetText(MessageLogEntry entry)
		{
			// Formatting without arguments means the resource text must hold no placeholders and
			// no unescaped braces.
			return string.Format(BDSMessages.EventUndervoltageAuxiliaryPower);
		}
	}
}
