/*
 * Parses a raw switch log buffer into a bindable list with one entry per 16-byte record. It can
 * also pass a device to every entry so each entry applies its resources, and append the entries of
 * another log list.
 */
using System.ComponentModel;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public class SwitchLogEntries : BindingList<IMessageLogEntry>, IMessageLogEntries
    {
        #region Constructor
        public SwitchLogEntries()
        {
        }

        public SwitchLogEntries(byte[] entries)
        {
            if (entries != null)
            {
                // The loop moves a fixed 16 bytes per record, so a 48-byte buffer makes entries at
                // offsets 0, 16 and 32. A null buffer leaves the list empty.
                for (int i = 0; i < entries.Length; i += 16)
                {
                    SwitchLogEntry entry = new SwitchLogEntry(entries, i);
                    Add(entry);
                }
            }
        }
        #endregion Constructor

        void IMessageLogEntries.ApplyResource(Device device)
        {
            foreach (IMessageLogEntry entry in this)
            {
                entry.ApplyResources(device);
            }
        }

        public void Add(IMessageLogEntries entries)
        {
            foreach (IMessageLogEntry entry in entries)
            {
                Add(entry);
            }
        }
    }
}
