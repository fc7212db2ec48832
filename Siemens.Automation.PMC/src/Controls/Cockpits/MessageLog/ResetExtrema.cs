/*
 * Renders the reset-extrema event. A channel id, read as an unsigned short from the single
 * parameter, chooses between an all-channels message and a message naming one channel.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    using Siemens.Automation.PMC.Business.Devices.BDS;

    public class ResetExtrema : SnGEvent, ISnGEvent
    {
        EventId ISnGEvent.Id
        {
            get
            {
                return EventId.ResetExtrema;
            }
        }

        string ISnGEvent.Mnemonic
        {
            get
            {
                return "RESET_EXTREMA";
            }
        }

        public int[] GetSizesOfParameter()
        {
            return new int[] {2};
        }

        public string GetText(MessageLogEntry entry)
        {
            var channelId = entry.EscortValues[0].ToUShort();
            // Zero stands for all channels and skips the name lookup; any other id, for example 5,
            // is named in the single-channel message.
            if (channelId == 0)
            {
                return BDSMessages.EventResetExtremaAll;
            }

            // Widened to uint for the base class lookup.
            var channelName = GetChannelName((uint)channelId);

            return string.Format(BDSMessages.EventResetExtremaOne, channelName);
        }
    }
}
