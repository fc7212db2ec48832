using Siemens.Automation.PMC.Business.Devices.BDS;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    /// <summary>
    /// This event plugin handles exiting the update mode.
    /// </summary>
    public class DeviceUpdateModeLeft : SnGEvent, ISnGEvent
    {
        /// <summary>
        /// Returns an id of the event.
        /// </summary>
        EventId ISnGEvent.Id
        {
            get { return EventId.DeviceUpdateModeLeft; }
        }

        /// <summary>
        /// This event information constant.
        /// </summary>
        string ISnGEvent.Mnemonic
        {
            get { return "DEVICE_UPDATE_MODE_LEFT"; }
        }

        /// <summary>
        /// Returns the list of the sizes of the escort values.
        /// </summary>
        /// <returns>A list where every item represents the size of one event item.
        /// No value means that all escort values have been read.
        /// An exception is thrown if more values have been read.</returns>
        public int[] GetSizesOfParameter()
        {
            // Two 4-byte version values and a 1-byte flag. The flag at index 2 decides whether the
            // update was aborted.
            return new[] { 4, 4, 1 };
        }

        /// <summary>
        /// Returns the description of the event.
        /// </summary>
        /// <param name="entry">The event message log entry. To access escort values use entry.EscortValues property.</param>
        public string GetText(MessageLogEntry entry)
        {
            // An aborted update has no confirmed versions, so the version values are read only
            // when the update was confirmed.
            if (entry.EscortValues[2].ToBool())
            {
                return BDSMessages.EventDeviceUpdateModeLeftAborted;
            }

            // Indexes 0 and 1 go to placeholders 0 and 1 as version strings.
            return string.Format(BDSMessages.EventDeviceUpdateModeLeftConfirmed, entry.EscortValues[0].ToVersionString(), entry.EscortValues[1].ToVersionString());
        }
    }
}
