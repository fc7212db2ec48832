using Siemens.Automation.PMC.Business.Devices.BDS;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    /// <summary>
    /// This event is logged when the auxiliary power is broken down.
    /// </summary>
    public class BreakdownAuxiliaryPower : SnGEvent, ISnGEvent
    {
        /// <summary>
        /// Returns an id of the event.
        /// </summary>
        EventId ISnGEvent.Id
        {
            // The id and the mnemonic must match the device's event number for auxiliary power
            // loss.
            get { return EventId.BreakdownAuxiliaryPower; }
        }

        /// <summary>
        /// This event information constant.
        /// </summary>
        string ISnGEvent.Mnemonic
        {
            get { return "BREAKDOWN_AUXILIARY_POWER"; }
        }

        /// <summary>
        /// Returns the list of the sizes of the escort values.
        /// </summary>
        /// <returns>A list where every item represents the size of one event item.
        /// No value means that all escort values have been read.
        /// An exception is thrown if more values have been read.</returns>
        public int[] GetSizesOfParameter()
        {
            // There are no escort values. Declaring any here would make the reader consume bytes
            // from the next event.
            return new int[0];
        }

        /// <summary>
        /// Returns the description of the event.
        /// </summary>
        /// <param name="entry">The event message log entry. To access escort values use entry.EscortValues property.</param>
        public string GetText(MessageLogEntry entry)
        {
            // The text is fixed and comes from resources.
            return BDSMessages.EventBreakdownAuxiliaryPower;
        }
    }
}
