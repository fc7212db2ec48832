/*
 * Reads the daily and monthly energy history of the device behind a PacDeviceAction entry by entry
 * and stores it in a DailyMonthlyEnergyCounters object exposed through EnergyCounters. For each
 * history, Execute fetches the shadow compound, reads one register block per entry into it,
 * decodes its elements into EnergyCounter objects, then rewrites the timestamps and scales the
 * tariff values. The progress bar advances one step per entry attempted. Any exception ends the
 * run with a log entry and keeps whatever was filled so far.
 */
using log4net;
using Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using System;
using System.Linq;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class ReadDailyMonthlyEnergyCounterStrategy
    {
        #region Logging

        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Logging

        #region members

        private readonly PacDeviceAction m_DeviceAction;
        private readonly Device m_Device;
        private readonly DailyMonthlyEnergyCounters m_DailyMonthlyEnergyCounters;

        public Device Device => m_Device;
        public DailyMonthlyEnergyCounters EnergyCounters => m_DailyMonthlyEnergyCounters;

        /// <summary>
        /// Number of entries requested from the daily and from the monthly history; each one is one
        /// progress step, 89 in all.
        /// </summary>
        private readonly int m_DailySetCounter = 64;
        private readonly int m_MonthlySetCounter = 25;

        #endregion members

        #region constructors

        public ReadDailyMonthlyEnergyCounterStrategy(PacDeviceAction action, string lastDailyMonthlyEnergyCounterOidChannelName)
        {
            m_DeviceAction = action;
            m_Device = m_DeviceAction.Device;
            m_DailyMonthlyEnergyCounters = new DailyMonthlyEnergyCounters();
        }

        #endregion constructors

        #region public methods

        public void Execute()
        {
            try
            {
                // This shadow compound is reused for every entry: each read overwrites its
                // TransportValue before its elements are decoded.
                ICompound dailyEnergyEntry = (ICompound)Device.ParameterSetChannels.Get<ICompound>("DailyEnergyEntry").GetShadow();

                // Daily data is read first; an exception here skips the monthly part entirely
                // because both share one try block.
                FillEnergyCountersWithDataFromDevice(dailyEnergyEntry, m_DailySetCounter, m_DailyMonthlyEnergyCounters.DailyEnergyCounters);

                SetDataOfEnergyCounters(m_DailyMonthlyEnergyCounters.DailyEnergyCounters, false);

                ICompound monthlyEnergyEntry = (ICompound)Device.ParameterSetChannels.Get<ICompound>("MonthlyEnergyEntry").GetShadow();

                FillEnergyCountersWithDataFromDevice(monthlyEnergyEntry, m_MonthlySetCounter, m_DailyMonthlyEnergyCounters.MonthlyEnergyCounters);

                SetDataOfEnergyCounters(m_DailyMonthlyEnergyCounters.MonthlyEnergyCounters, true);
            }
            catch (Exception e)
            {
                s_Logger.ErrorFormat("Caught exception when reading Daily/Monthly energy counters: {0}", e.Message);
            }
        }
        
        private void SetDataOfEnergyCounters(System.Collections.Generic.List<EnergyCounter> energyCounters, bool resetDays)
        {
            // The first entry's timestamp, or the current time for an empty list, anchors the
            // sequence: its time of day is dropped, and for monthly data its day too. Each
            // following entry is stamped one day or one month earlier, replacing the timestamp
            // read from the device. Example: a first stamp on the 15th at 10:30 gives daily stamps
            // at midnight on the 15th, 14th and 13th, and monthly stamps on the 1st of that month
            // and then the 1st of each earlier month.
            DateTime firstDateTimeStamp = energyCounters.FirstOrDefault()?.Timestamp ?? DateTime.Now;
            firstDateTimeStamp = new DateTime(firstDateTimeStamp.Year, firstDateTimeStamp.Month, resetDays ? 1 : firstDateTimeStamp.Day);

            int monthsOrDaysToSubtract = 0;

            foreach (var energyCounter in energyCounters)
            {
                energyCounter.Timestamp = resetDays ? firstDateTimeStamp.AddMonths(monthsOrDaysToSubtract) : firstDateTimeStamp.AddDays(monthsOrDaysToSubtract);
                energyCounter.WorkPortionTariff1 = energyCounter.WorkPortionTariff1 / 1000.0; // to display MWh
                energyCounter.WorkPortionTariff2 = energyCounter.WorkPortionTariff2 / 1000.0; // to display MWh
                
                monthsOrDaysToSubtract--;
            }
        }

        private void FillEnergyCountersWithDataFromDevice
            (ICompound energyCompound, int setCounter, System.Collections.Generic.List<EnergyCounter> energyCountersToFill)
        {
            energyCountersToFill.Clear();

            // Entry i is read at the compound's base register plus i times the compound's Count;
            // with a Count of 6, entry 3 starts 18 registers after the base.
            int shifter = energyCompound.Count;

            for (int i = 0; i < setCounter; i++)
            {
                int addressShifter = i * shifter;

                Address addrEntry = new Address(energyCompound)
                {
                    RegisterAddress = (ushort)(energyCompound.RegisterAddress + addressShifter),
                };

                EnergyCounter currentEnergyCounter;

                // A failed entry is skipped rather than stored, so the list can hold fewer than
                // setCounter items, and the later timestamp rewrite numbers the remaining entries
                // consecutively.
                if (GetEnergyEntryFromDevice(energyCompound, addrEntry, out currentEnergyCounter))
                {
                    energyCountersToFill.Add(currentEnergyCounter);
                }

                // Stepped for every attempt, failed or not, so the progress total stays fixed at
                // setCounter steps.
                m_DeviceAction.ProgressBarDialog.PerformStep(1);
            }
        }

        private bool GetEnergyEntryFromDevice(ICompound energyCompound, IAddress addrEntry, out EnergyCounter energyEntry)
        {
            try
            {
                ushort[] receivedData;

                m_DeviceAction.ReceiveFromDevice(addrEntry, out receivedData);

                // Assigning the received words to TransportValue is what refreshes the element
                // values read in the loop below.
                energyCompound.TransportValue = receivedData;

                EnergyCounter retEnergyEntry = new EnergyCounter();

                foreach (var compoundElement in energyCompound.GetActiveCompoundElements())
                {
                    // Elements are matched by substring in this order, so a name containing "TS"
                    // is taken as the timestamp even if it also names a tariff; elements matching
                    // none are ignored.
                    if (compoundElement.Name.Contains("TS"))
                    {
                        retEnergyEntry.Timestamp = (DateTime)compoundElement.Value.Value;
                    }
                    else if (compoundElement.Name.Contains("Tariff1"))
                    {
                        retEnergyEntry.WorkPortionTariff1 = compoundElement.Value.ToFloat();
                    }
                    else if (compoundElement.Name.Contains("Tariff2"))
                    {
                        retEnergyEntry.WorkPortionTariff2 = compoundElement.Value.ToFloat();
                    }
                }

                energyEntry = retEnergyEntry;
            }
            catch (Exception e)
            {
                // Failure is reported through the return value so that the caller can carry on
                // with the next entry.
                s_Logger.ErrorFormat("Caught exception when reading Daily/Monathly energy counters: {0}", e.Message);

                energyEntry = null;

                return false;
            }

            return true;
        }

        #endregion public methods
    }
}
