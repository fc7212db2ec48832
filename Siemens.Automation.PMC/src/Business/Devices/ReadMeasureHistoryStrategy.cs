/*
 * Reads up to 25 measuring-history datasets from the device into parsed entries. Dataset n is read
 * by adding 37·n to the register addresses of the Period, Current, Voltage, Power and MeanCurrent
 * compounds. A zero first Period register marks an empty dataset, which is skipped. Reading stops
 * at the dataset whose timestamp equals LastKnownEntry, so only newer ones are kept, and the kept
 * entries are then numbered downward. Exceptions are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using log4net;
using Siemens.Automation.PMC.Business.MeasureHistory;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class ReadMeasureHistoryStrategy
    {
        /// <summary>
        /// Value of the first Period register that marks an empty dataset.
        /// </summary>
        private const ushort INVALID_ENTRY_MARK = 0;

        private readonly PacDeviceAction m_DeviceAction;
        private readonly Siemens.Automation.PMC.Business.Devices.Device m_Device;
        private readonly List<MeasureHistoryParsedValues> m_Entries;        
        private int m_ReadItemsCount; 

        public Siemens.Automation.PMC.Business.Devices.Device Device { get { return m_Device; } }
        public IEnumerable<MeasureHistoryParsedValues> Entries { get { return m_Entries; } }        
        public MeasureHistoryParsedValues LastKnownEntry { get; set; }
        
        private readonly MeasureHistoryEntryConverter m_ValueConverter = new MeasureHistoryEntryConverter();
        /// <summary>
        /// Number of datasets read per run; it is also the divisor for the progress steps.
        /// </summary>
        private readonly int m_DatasetCounter = 25;

        public ReadMeasureHistoryStrategy(PacDeviceAction action)
        {
            m_DeviceAction = action;
            m_Device = m_DeviceAction.Device;
            m_Entries = new List<MeasureHistoryParsedValues>();
        }

        public void Execute()
        {
            // Integer division: 90 / 25 = 3, so 25 steps reach 75, and the later
            // SetCurrentProgress(90) closes the gap.
            var stepSize = 90/m_DatasetCounter;

            try
            {
                m_Entries.Clear();
                for (int setNumber = 0; setNumber < m_DatasetCounter; setNumber++)
                {
                    MeasureHistoryParsedValues parsedEntry;
                    if (GetMeasureHistoryEntryFromDevice(setNumber, out parsedEntry))
                    {
                        // The entry matching LastKnownEntry is itself dropped, and no progress
                        // step is made for it.
                        if (LastKnownEntry != null && LastKnownEntry.Period.Timestamp == parsedEntry.Period.Timestamp)
                        {
                            //Entries after the last known entry will not be shown
                            break;
                        }                                   
                        // Counts dataset slots up to the last kept one, skipped empty slots
                        // included: with slots 0 and 2 kept and slot 1 empty, the count is 3 for
                        // two entries.
                        m_ReadItemsCount = setNumber + 1;
                        m_Entries.Add(parsedEntry);
                    }
                    m_DeviceAction.ProgressBarDialog.PerformStep(stepSize);
                }
                // 25 entries read at this point
                m_DeviceAction.ProgressBarDialog.SetCurrentProgress(90);

                // Numbering continues from the last known item: ItemNumber 10 and a count of 3
                // give the slot 0 entry id 13 and the next entry 12. Without a LastKnownEntry, the
                // count alone is the starting id.
                var id = (LastKnownEntry != null ? LastKnownEntry.ItemNumber + m_ReadItemsCount : m_ReadItemsCount);
                foreach (var entry in m_Entries)
                {
                    entry.Period.ID = id;
                    entry.ItemNumber = id--;
                }
                // now all items are processed
                m_DeviceAction.ProgressBarDialog.SetCurrentProgress(100);
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Caught exception when reading Measuring History: {0}", ex.Message);
            }
        }

        private bool GetMeasureHistoryEntryFromDevice(int setNumber, out MeasureHistoryParsedValues parsedEntry)
        {
            parsedEntry = null;
            // Datasets lie 37 registers apart: set 2 is read at offset 74.
            var offset = setNumber * 37;

            try
            {
                IParameterSetItem channelGroup;
                ICompound period, current, voltage, power, meanCurrent;

                // Compounds missing from the group stay null; reading a null compound throws, and
                // the catch below then returns false for this dataset.
                GetTreeItems(out channelGroup, out period, out current, out voltage, out power, out meanCurrent);
                // The first item in a group is always a timestamp. In case of an invalid timestamp the group is ignored as a whole.
                ReciveAndSetValueForCompound(period, offset);
                // The Period is read first, so an empty dataset is rejected after a single read.
                if (IsHistoryEntryMarkedToBeInvalid(period))
                {
                    return false;
                }

                ReciveAndSetValueForCompound(current, offset);
                ReciveAndSetValueForCompound(voltage, offset);
                ReciveAndSetValueForCompound(power, offset);
                ReciveAndSetValueForCompound(meanCurrent, offset);

                var entry = new MeasureHistoryEntry
                    {
                        RootElement = channelGroup,
                        PeriodCompound = period,
                        CurrentCompound = current,
                        VoltageCompound = voltage,
                        PowerCompound = power,
                        MeanCurrentCompound = meanCurrent
                    };

                // The parsed entry's root is the parent of the Period compound itself, not the
                // parent of the shadow used for reading.
                var root = m_Device.ParameterSetChannels.Get<ICompound>("MeasuringHistory/Period").Parent;

                parsedEntry = m_ValueConverter.ToParsedValue(entry);
                parsedEntry.RootElement = root;

            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Caught exception when reading Measuring History: {0}", ex.Message);
                return false;
            }

            return true;
        }

        private bool IsHistoryEntryMarkedToBeInvalid(ICompound periodCompound)
        {
            // Only the first register of the Period value is tested.
            return periodCompound.TransportValue[0] == INVALID_ENTRY_MARK;//Datetime entry is zero, this group is invalid
        }

        private void GetTreeItems(out IParameterSetItem channelGroup, out ICompound period, out ICompound current, out ICompound voltage, out ICompound power, out ICompound meanCurrent)
        {
            // Values are read into the shadow of the Period compound and into its sibling
            // compounds, which are matched by exact name.
            period = m_Device.ParameterSetChannels.Get<ICompound>("MeasuringHistory/Period").GetShadow<ICompound>();
            channelGroup = period.Parent;
            current = null;
            voltage = null;
            power = null;
            meanCurrent = null;

            var children = channelGroup.GetChildren();
            foreach (var child in children)
            {
                if (!(child is ICompound)) continue;
                switch (child.Name)
                {
                    case "MeasuringHistory/Current":
                        current = child as ICompound;
                        break;
                    case "MeasuringHistory/Voltage":
                        voltage = child as ICompound;
                        break;
                    case "MeasuringHistory/Power":
                        power = child as ICompound;
                        break;
                    case "MeasuringHistory/MeanCurrent":
                        meanCurrent = child as ICompound;
                        break;
                }
            }
        }

        private void ReciveAndSetValueForCompound(ICompound compound, int compoundOffset)
        {
            // The offset is added as an int and cast to ushort, so a sum above 65535 wraps around.
            var address = new Address(compound)                          
                {
                    RegisterAddress = (ushort) (compound.RegisterAddress + compoundOffset)
                };
            ushort[] returnValues;
            m_DeviceAction.ReceiveFromDevice(address, out returnValues);
            compound.TransportValue = returnValues;
        }

        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
