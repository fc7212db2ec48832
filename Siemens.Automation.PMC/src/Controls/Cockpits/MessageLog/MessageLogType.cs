/*
 * Severity of a log message, with explicit values 0 to 2 and a LocalizedName key for each label.
 */
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public enum MessageLogType
    {
        [LocalizedName("Information")]
        Information = 0,
        [LocalizedName("Warning")]
        Warning = 1,
        [LocalizedName("Alarm")]
        Alarm = 2,
    }
}
