using Siemens.Automation.PMC.Business.Devices.BDS;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    /// <summary>
    /// This event is logged when a device time has been changed.
    /// </summary>
    public class DeviceTimeChanged : SnGEvent, ISnGEvent
    {
        /// <summary>
        /// Returns an id of the event.
        /// </summary>
        EventId ISnGEvent.Id
        {
            // The id and the mnemonic for a change of the device clock.
            get { return EventId.DeviceTimeChanged; }
        }

        /// <summary>
        /// This event information constant.
        /// </summary>
        string ISnGEvent.Mnemonic
        {
            get { return "DEVICE_TIME_CHANGED"; }
        }

        /// <summary>
        /// Returns the list of the sizes of the escort values.
        /// </summary>
        /// <returns>A list where every item represents the size of one event item.
        /// No value means that all escort values have been read.
        /// An exception is thrown if more values have been read.</returns>
        public int[] GetSizesOfParameter()
        {
            // One 8-byte value that is decoded as a date and time.
            return new[] {8};
        }

        /// <summary>
        /// Returns the description of the event.
        /// </summary>
        /// <param name="entry">The event message log entry. To access escort values use entry.EscortValues property.</param>
        public string GetText(MessageLogEntry entry)
        {
            // The date is formatted by the resource text's placeholder, using the current culture
            // unless the text gives its own format.
            return string.Format(BDSMessages.EventDeviceTimeChanged, entry.EscortValues[0].ToDateTime());
        }
    }
}
