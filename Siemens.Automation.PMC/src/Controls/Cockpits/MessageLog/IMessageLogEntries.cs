/*
 * Enumerable collection of log entries, with a count, a way to apply device resources to the
 * entries and a merge of another collection.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public interface IMessageLogEntries : IEnumerable<IMessageLogEntry>
    {
        int Count { get; }

        void ApplyResource(Device device);

        void Add(IMessageLogEntries entries);
    }
}
