/*
 * Turns a one-parameter event into a log line naming the breaker draw-out position. The first byte
 * of escort value 0 selects a localized position text from the COM800 drop-down collection, and
 * that text is formatted into the position-changed message.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Business.Devices.BDS;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Utils;

    public class DrawOutPositionChanged : SnGEvent, ISnGEvent
    {
        EventId ISnGEvent.Id
        {
            get
            {
                return EventId.DrawOutPositionChanged;
            }
        }

        string ISnGEvent.Mnemonic
        {
            get
            {
                return "DRAW_OUT_POSITION_CHANGED";
            }
        }

        public int[] GetSizesOfParameter()
        {
            return new int[] {1};
        }

        public string GetText(MessageLogEntry entry)
        {
            string strPosition;

            // Only the first byte of the first escort value is read, in line with the single
            // parameter declared above; 0 maps to disconnected, 1 to operational, 2 to test and 3
            // to not present.
            switch (entry.EscortValues[0].Value[0])
            {
                case 0:
                    strPosition = LocalizeFromExtensions.Get(LocalizeFrom.ParameterSetDropDownCollections, TypeId.COM800, "BREAKER_POSITION_ENUM.SnG_CD_BREAKER_POSITION_ENUM_DISCONNECTED");
                    break;
                case 1:
                    strPosition = LocalizeFromExtensions.Get(LocalizeFrom.ParameterSetDropDownCollections, TypeId.COM800, "BREAKER_POSITION_ENUM.SnG_CD_BREAKER_POSITION_ENUM_OPERATIONAL");
                    break;
                case 2:
                    strPosition = LocalizeFromExtensions.Get(LocalizeFrom.ParameterSetDropDownCollections, TypeId.COM800, "BREAKER_POSITION_ENUM.SnG_CD_BREAKER_POSITION_ENUM_TEST");
                    break;
                case 3:
                    strPosition = LocalizeFromExtensions.Get(LocalizeFrom.ParameterSetDropDownCollections, TypeId.COM800, "BREAKER_POSITION_ENUM.SnG_CD_BREAKER_POSITION_ENUM_NOT_PRESENT");
                    break;
                // Any other byte, for example 7, falls back to the generic unknown resource text
                // instead of throwing, so an entry with an unexpected code still renders a
                // message.
                default:
                    strPosition = Resource.Unknown;
                    break;
            }

            return string.Format(BDSMessages.EventDrawOutPositionChanged, strPosition);
        }
    }
}
