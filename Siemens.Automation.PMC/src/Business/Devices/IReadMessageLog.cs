/*
 * Exposes the current and previous message log entries, the last entry, a start OID and an update
 * flag.
 */
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;

namespace Siemens.Automation.PMC.Business.Devices
{
    public interface IReadMessageLog
    {
        IMessageLogEntries Messages { get; }
        IMessageLogEntries OldMessages { get; set; }
        uint StartOID { get; set; }
        IMessageLogEntry LastEntry { get; }
        bool Update { get; set; }
    }
}
