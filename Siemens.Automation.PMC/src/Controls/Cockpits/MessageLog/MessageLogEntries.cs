using System;
using System.Collections.Generic;
using System.ComponentModel;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    /// <summary>
    /// Stores the <see cref="IMessageLogEntry"/>.
    /// </summary>
    public class MessageLogEntries : BindingList<IMessageLogEntry>, IMessageLogEntries
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        public MessageLogEntries()
        {
        }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="entries">The list of <see cref="IMessageLogEntry"/>.</param>
        public MessageLogEntries(IEnumerable<IMessageLogEntry> entries)
        {
            AddRange(entries);
        }

        /// <summary>
        /// Adds multiple <see cref="IMessageLogEntry"/>.
        /// </summary>
        /// <param name="entries">The list of <see cref="IMessageLogEntry"/>.</param>
        public void AddRange(IEnumerable<IMessageLogEntry> entries)
        {
            // A null sequence adds nothing.
            if (entries != null)
            {
                foreach (IMessageLogEntry entry in entries)
                {
                    // Each Add raises its own ListChanged event for bound controls.
                    Add(entry);
                }
            }
        }

        /// <summary>
        /// Reachable only through an IMessageLogEntries reference.
        /// </summary>
        void IMessageLogEntries.ApplyResource(Device device)
        {
            foreach (IMessageLogEntry entry in this)
            {
                entry.ApplyResources(device);
            }
        }

        /// <summary>
        /// Adds <see cref="IMessageLogEntry"/>.
        /// </summary>
        /// <param name="entries">The list of <see cref="IMessageLogEntry"/>.</param>
        public void Add(IMessageLogEntries entries)
        {
            AddRange(entries);
        }

        /// <summary>
        /// Merges the trip/switch entries into the log entries.
        /// </summary>
        /// <param name="messageLog">The message log.</param>
        /// <param name="tripLogEntries">The trip entries.</param>
        /// <param name="switchLogEntries">The switch entries.</param>
        /// <param name="isUpdate">Whether the update is active.</param>
        /// <returns>The message log</returns>
        internal static MessageLogEntries MergeMessageLogEntries(IEnumerable<IMessageLogEntry> messageLog, Dictionary<uint, IMessageLogEntry> tripLogEntries, Dictionary<uint, IMessageLogEntry> switchLogEntries, bool isUpdate)
        {
            var result = new MessageLogEntries();

            // Each entry is cast to MessageLogEntry, so an IMessageLogEntry of any other type
            // throws InvalidCastException here.
            foreach (MessageLogEntry entry in messageLog)
            {
                // Private entries are neither kept nor linked, so their trip or switch records
                // stay unmatched.
                if (entry.Flags.IsPrivate)
                {
                    continue;
                }

                // Link entries to their trip/switch entries.
                IMessageLogEntry tripEntry;
                if (entry.ID == EventId.BreakerTripped && tripLogEntries.TryGetValue(entry.Reference, out tripEntry))
                {
                    entry.SetReferenceEntry(tripEntry);
                    // Matched records are removed from the caller's dictionary, so each record
                    // links to at most one entry and only unmatched ones remain for the append
                    // below.
                    tripLogEntries.Remove(entry.Reference);
                }

                IMessageLogEntry switchEntry;
                if (entry.ID == EventId.BreakerSwitched && switchLogEntries.TryGetValue(entry.Reference, out switchEntry))
                {
                    entry.SetReferenceEntry(switchEntry);
                    switchLogEntries.Remove(entry.Reference);
                }

                result.Add(entry);
            }
            // Unmatched trip and switch records go after all log entries, trip records first; on
            // an update they are dropped.
            if (!isUpdate)
            {
                result.AddRange(tripLogEntries.Values);
                result.AddRange(switchLogEntries.Values);
            }

            return result;
        }
    }
}
