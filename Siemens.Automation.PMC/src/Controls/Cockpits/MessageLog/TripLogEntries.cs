/*
 * Parses a raw trip log buffer into a bindable list of entries, calling each entry's CRC check as
 * it is read. It can also pass a device to every entry so each entry applies its resources, and
 * append the entries of another log list.
 */
using System.ComponentModel;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public class TripLogEntries : BindingList<IMessageLogEntry>, IMessageLogEntries
    {
        #region Constructor
        public TripLogEntries()
        {
        }

        public TripLogEntries(byte[] entries, string gateWayDeviceName = null)
        {
            if (entries != null)
            {
                // There is no fixed stride here. The offset moves forward by the size each parsed
                // entry reports, and a null buffer leaves the list empty.
                for (int i = 0; i < entries.Length; )
                {
                    TripLogEntry entry = new TripLogEntry(entries, i, gateWayDeviceName);
                    entry.VerifyCrc();
                    Add(entry);
                    i += entry.GetSize();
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
