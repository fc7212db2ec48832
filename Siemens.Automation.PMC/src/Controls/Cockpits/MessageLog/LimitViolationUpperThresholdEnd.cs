/*
 * Builds the log text for the end of an upper-threshold violation from six escort values. Value 5
 * gives the threshold state, value 3 selects the channel, value 0 is the measured float, and the
 * entry's Reference fills one more slot.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    using Siemens.Automation.PMC.Business.Devices.BDS;
    using Siemens.Automation.PMC.Business.Properties;

    public class LimitViolationUpperThresholdEnd : SnGEvent, ISnGEvent
    {
        EventId ISnGEvent.Id
        {
            get
            {
                return EventId.LimitViolationUpperThresholdEnd;
            }
        }

        string ISnGEvent.Mnemonic
        {
            get
            {
                return "LIMIT_VIOLATION_UPPER_THRESHOLD_END";
            }
        }

        public int[] GetSizesOfParameter()
        {
            return new int[] {4, 4, 4, 4, 4, 4};
        }

        public string GetText(MessageLogEntry entry)
        {
            var thresholdState = entry.EscortValues[5].ToUInt();
            Channel channel = GetChannel(entry.EscortValues[3].ToUInt());
            string channelName = GetChannelName(channel);
            // The channel resolved from escort value 3 is passed along so the base class can
            // format the float from escort value 0 for that channel.
            string channelValue = GetChannelValue(channel, entry.EscortValues[0].ToFloat());

            // Argument order is state, channel name, reference, value, so these fill placeholders
            // {0} to {3} of the resource format.
            return string.Format(BDSMessages.EventLimitViolationUpperThresholdEnd, thresholdState, channelName, entry.Reference, channelValue);
        }
    }
}
