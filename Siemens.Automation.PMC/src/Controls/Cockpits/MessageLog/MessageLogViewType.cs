/*
 * Time granularity for the message log view; members are numbered 0 to 3 implicitly, and each
 * LocalizedName key supplies its label.
 */
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public enum MessageLogViewType
    {
        [LocalizedName("MessageLogViewType_Year")]
        Year,
        [LocalizedName("MessageLogViewType_Month")]
        Month,
        [LocalizedName("MessageLogViewType_Day")]
        Week,
        [LocalizedName("MessageLogViewType_Hour")]
        Day
    }
}
