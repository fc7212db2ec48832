namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    using Siemens.Automation.PMC.Business.Devices.BDS;

    /// <summary>
    /// Reports a change of arc flash protection mode from two one-byte parameters.
    /// </summary>
    public class ArcFlashProtectionChanged : SnGEvent, ISnGEvent
    {
        EventId ISnGEvent.Id
        {
            get
            {
                return EventId.ArcFlashProtectionChanged;
            }
        }

        string ISnGEvent.Mnemonic
        {
            get
            {
                return "ARC_FLASH_PROTECTION_CHANGED";
            }
        }

        public int[] GetSizesOfParameter()
        {
            return new int[] {1, 1};
        }

        public string GetText(MessageLogEntry entry)
        {
            // Only the arc flash mode bit (0x01) decides active; the old mode sits in escort value 1
            // and the new one in 0. For example 0x03 is active, 0x02 is inactive.
            bool oldModeActive = (entry.EscortValues[1].Value[0] & 0x01) == 0x01;
            bool newModeActive = (entry.EscortValues[0].Value[0] & 0x01) == 0x01;

            // When the mode did not change, a "remains" text is shown rather than old and new
            // modes.
            if (oldModeActive && newModeActive)
            {
                return BDSMessages.EventArcFlashProtectionRemainsActive;
            }
            if (!oldModeActive && !newModeActive)
            {
                return BDSMessages.EventArcFlashProtectionRemainsInactive;
            }
            return string.Format(BDSMessages.EventArcFlashProtectionChanged,
                oldModeActive ? BDSMessages.ArcFlashModeActive : BDSMessages.ArcFlashModeInactive,
                newModeActive ? BDSMessages.ArcFlashModeActive : BDSMessages.ArcFlashModeInactive);
        }
    }
}
