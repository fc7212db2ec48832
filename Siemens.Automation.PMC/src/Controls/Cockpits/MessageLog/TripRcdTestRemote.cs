namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    using Siemens.Automation.PMC.Business.Devices.BDS;

    /// <summary>
    /// Binds the TRIP_RCD_TESTREMOTE mnemonic to its event id and returns a single localized
    /// BDSMessages text for every entry.
    /// </summary>
    public class TripRcdTestRemote : SnGEvent, ISnGEvent
    {
        EventId ISnGEvent.Id
        {
            get
            {
                return EventId.TripRcdTestRemote;
            }
        }

        string ISnGEvent.Mnemonic
        {
            get
            {
                return "TRIP_RCD_TESTREMOTE";
            }
        }

        public int[] GetSizesOfParameter()
        {
            // No parameters are declared, and GetText reads nothing from the entry.
            return new int[] {};
        }

        public string GetText(MessageLogEntry entry)
        {
            return BDSMessages.EventTripRcdTestRemote;
        }
    }
}
