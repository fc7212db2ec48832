/*
 * Binds the RESET_TO_FACTORY_SETTINGS mnemonic to its event id and always renders the same
 * localized BDSMessages text.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    using Siemens.Automation.PMC.Business.Devices.BDS;

    public class ResetToFactorySettings : SnGEvent, ISnGEvent
    {
        EventId ISnGEvent.Id
        {
            get
            {
                return EventId.ResetToFactorySettings;
            }
        }

        string ISnGEvent.Mnemonic
        {
            get
            {
                return "RESET_TO_FACTORY_SETTINGS";
            }
        }

        public int[] GetSizesOfParameter()
        {
            // The parameter list is empty; GetText ignores the entry it is given.
            return new int[] {};
        }

        public string GetText(MessageLogEntry entry)
        {
            return BDSMessages.EventResetToFactorySettings;
        }
    }
}
