namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    using Siemens.Automation.PMC.Business.Devices.BDS;

    /// <summary>
    /// Binds the TRIP_RCD_TESTREMOTECOM mnemonic to its event id and renders one fixed localized
    /// BDSMessages text, regardless of the entry.
    /// </summary>
    public class TripRcdTestRemoteCom : SnGEvent, ISnGEvent
    {
        EventId ISnGEvent.Id
        {
            get
            {
                return EventId.TripRcdTestRemoteCom;
            }
        }

        string ISnGEvent.Mnemonic
        {
            get
            {
                return "TRIP_RCD_TESTREMOTECOM";
            }
        }

        public int[] GetSizesOfParameter()
        {
            // The parameter list is empty; the entry passed to GetText is ignored.
            return new int[] {};
        }

        public string GetText(MessageLogEntry entry)
        {
            return BDSMessages.EventTripRcdTestRemoteCom;
        }
    }
}
