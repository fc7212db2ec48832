/*
 * Keeps one device's measurement history in memory, reading it from the device or importing it
 * from a file, and derives a display row for each entry. LoadToPC reads the full history.
 * UpdateFromDevice reads only entries newer than the first one held and puts them in front, so the
 * list runs newest first. Every assignment through Entries rebuilds DisplayDataEntries, while
 * Clear resets both fields directly. Source records where the current entries came from, and
 * UpdateFromDevice falls back to a full load unless that is the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10;
using Siemens.Automation.PMC.Controls.Cockpits.MeasureHistory;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    public class MeasureHistoryRepository : IMeasureHistoryRepository
    {
        /// <summary>
        /// The device whose command tree supplies the read command and which the file importer is
        /// given.
        /// </summary>
        private readonly Device m_Device;
        private IEnumerable<MeasureHistoryParsedValues> m_Entries;
        private IEnumerable<MeasureHistoryDisplayDataEntry> m_DisplayDataEntries;
        /// <summary>
        /// Set only around a full load, so a LoadToPC call made while one is running returns at
        /// once.
        /// </summary>
        private bool m_UpdateInProgress;


        public SourceType Source { get; private set; }

        public IEnumerable<MeasureHistoryParsedValues> Entries
        {
            get { return m_Entries; }
            // Assigning here, rather than to m_Entries, keeps DisplayDataEntries in step with the
            // entries.
            private set
            {
                m_Entries = value;
                SetDisplayDataEntries();
            }
        }

        public IEnumerable<MeasureHistoryDisplayDataEntry> DisplayDataEntries
        {
            get { return m_DisplayDataEntries; }
        }

        public void LoadToPC()
        {
            if (m_UpdateInProgress)
            {
                return;
            }
            m_UpdateInProgress = true;

            // A failed read assigns null, which also clears the display rows, yet Source still
            // becomes Device.
            Entries = ReadMesureHistory();
            Source = SourceType.Device;
            m_UpdateInProgress = false;
        }

        public void UpdateFromDevice()
        {
            // An incremental read needs entries from the device as its base; file data or no data
            // forces a full reload.
            if (m_Entries == null || Source != SourceType.Device)
            {
                LoadToPC();
                return;
            }
            // The newest held entry marks where the device read should stop; with an empty list
            // FirstOrDefault passes null.
            var updatedValues = ReadMesureHistory(m_Entries.FirstOrDefault());
            if (updatedValues == null)
            {
                return;
            }
            // New values go in front, e.g. two new entries ahead of ten held give twelve, newest
            // first.
            Entries = updatedValues.Concat(m_Entries);
            Source = SourceType.Device;
        }

        /// <summary>
        /// Returns null when no usable command exists, when the device is of another type, or when
        /// the action's status is problematic.
        /// </summary>
        private IEnumerable<MeasureHistoryParsedValues> ReadMesureHistory(
            MeasureHistoryParsedValues lastKnownEntry = null)
        {
            var command = GetCommand(m_Device, "ReadMeasureHistory");
            if (command == null)
            {
                return null;
            }

            if (m_Device is Sentron3WL10Device)
            {
                DeviceAction deviceAction = null;
                IReadMeasureHistories readMeasureHistories = null;
                // The callback receives the created action, keeps it, and hands it the last known
                // entry before its entries are read below.
                m_Device.CmdDeviceAction(command, action =>
                {
                    deviceAction = action;
                    readMeasureHistories = (IReadMeasureHistories) action;
                    readMeasureHistories.LastKnownEntry = lastKnownEntry;
                });

                if (!deviceAction.Status.IsProblematic)
                {
                    return readMeasureHistories.Entries;
                }
            }
            return null;
        }

        /// <summary>
        /// Entries and Source change only for a valid file, and the importer's state is returned in
        /// every case.
        /// </summary>
        public MeasureHistoryImporterState ImportFromFile(string fileName)
        {
            var importer = new MeasureHistoryImporter(fileName, m_Device);
            if (importer.State == MeasureHistoryImporterState.Valid)
            {
                Entries = importer.ParsedValues;
                Source = SourceType.File;
            }
            return importer.State;
        }

        /// <summary>
        /// Clearing the fields directly skips the setter, so no display list is rebuilt for the
        /// null value.
        /// </summary>
        public void Clear()
        {
            m_Entries = null;
            m_DisplayDataEntries = null;
            Source = SourceType.Undefined;
        }


        public MeasureHistoryRepository(Device device)
        {
            m_Device = device;
        }

        /// <summary>
        /// serialNr counts from 1, e.g. serial 3 returns the third entry, which is the third newest
        /// after device reads.
        /// </summary>
        public MeasureHistoryParsedValues GetHistoryParsedValuesEntry(int serialNr)
        {
            return m_Entries.ElementAt(serialNr - 1);
        }

        /// <summary>
        /// Linear search that returns the first entry whose period timestamp equals the key
        /// exactly, or null if none matches.
        /// </summary>
        public MeasureHistoryParsedValues GetHistoryParsedValuesEntry(DateTime keyTimeStamp)
        {
            foreach (var measureHistoryParsedValuese in Entries)
            {
                if (measureHistoryParsedValuese.Period.Timestamp == keyTimeStamp)
                {
                    return measureHistoryParsedValuese;
                }
            }
            return null;
        }

        private void SetDisplayDataEntries()
        {
            if (m_Entries == null)
            {
                m_DisplayDataEntries = null;
            }
            else
            {
                // Count() walks the sequence once to size the list before the loop walks it again.
                var entries = new List<MeasureHistoryDisplayDataEntry>(m_Entries.Count());
                
                foreach (var entry in m_Entries)
                {
                    entries.Add(new MeasureHistoryDisplayDataEntry {EntryModel = entry});
                }
                m_DisplayDataEntries = entries;
            }
        }

        /// <summary>
        /// Searches the whole flattened command tree for the first item with this compare id that
        /// the device's firmware does not filter out; a match that is not a Command also gives
        /// null.
        /// </summary>
        private static Command GetCommand(Device device, string compareId)
        {
            if (device == null || compareId.IsNullOrEmpty())
            {
                return null;
            }

            return device.ParameterSet.CommandTree.Items.GetAllItems()
                .Cast<ParameterSetItem>()
                .FirstOrDefault(x => x.CompareId == compareId && !x.FilteredBySupportedFirmware(device))
                as Command;
        }
    }

    /// <summary>
    /// Treats the largest value of a field's type as the marker for a missing measure.
    /// </summary>
    public static class MeasureHistoryValueAvailabilityChecker
    {

        /// <summary>
        /// Only 16- and 32-bit unsigned or integer fields can be available; e.g. a 16-bit unsigned
        /// value of 65535 gives false and 65534 gives true, and any other format or bit count gives
        /// false.
        /// </summary>
        public static Boolean IsMeasureAvialable(ICompoundElement ce)
        {

            if (ce.Format == PropertyFormat.Unsigned)
            {
                switch (ce.BitCount)
                {
                    case 16:
                        return (ce.Value.ToUShort() < ushort.MaxValue);
                    case 32:
                        return (ce.Value.ToUInt() < UInt32.MaxValue);
                    default:
                        break;
                }
            }
            else if (ce.Format == PropertyFormat.Integer || ce.Format == PropertyFormat.Integer3WL10)
            {
                switch (ce.BitCount)
                {
                    case 16:
                        return (ce.Value.ToShort() < (Int16.MaxValue));
                    case 32:
                        return (ce.Value.ToInt() < (Int32.MaxValue));
                    default:
                        break;
                }
            }
            return false;
        }
    }
}
