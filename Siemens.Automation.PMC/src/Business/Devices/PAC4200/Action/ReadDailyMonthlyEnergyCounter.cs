/*
 * Reads the device's daily and monthly energy history and turns each returned entry into an
 * EnergyCounter with a timestamp and two tariff values, collected in EnergyCounters. The daily
 * read and its walk over workCountEntries come first, then the monthly read and a second walk over
 * the same field.
 */
using System;

using Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
  public class ReadDailyMonthlyEnergyCounter : ReadDailyEnergyCounters, IReadDailyMonthlyEnergyCounters
  {
    private readonly DailyMonthlyEnergyCounters m_Counters;

    private const int DAILY_COUNTERS = 64;
    private const int MONTHLY_COUNTERS = 12;

    public DailyMonthlyEnergyCounters EnergyCounters { get { return m_Counters; } }

    public ReadDailyMonthlyEnergyCounter(Device device, string actionText)
      : base(device, actionText) {
      m_Counters = new DailyMonthlyEnergyCounters();
    }

    /// <summary>
    /// Runs without any confirmation prompt.
    /// </summary>
    protected override bool Confirmation() { return true; }

    public override void Execute() {
      ProgressBarDialog.PerformStep(10);
      // Daily entries take the Channel1 tariff fields; the numbers after the count, 10 and 60, and
      // the monthly read's 60 and 100, follow on from each other between the PerformStep calls at
      // 10 and 100.
      GetDailyEnergyCounters(DAILY_COUNTERS,10,60);
      foreach (var entry in workCountEntries) {
        m_Counters.DailyEnergyCounters.Add(new EnergyCounter {
          Timestamp = entry.DateTime,
          WorkPortionTariff1 = ConvertToFloat(entry.Channel1Tarif1),
          WorkPortionTariff2 = ConvertToFloat(entry.Channel1Tarif2)
        });
      }

      GetMonthlyEnergyCounters(MONTHLY_COUNTERS, 60, 100);
      // Monthly entries take the Sum tariff fields instead of the per-day ones.
      foreach (WorkCountEntry entry in workCountEntries) {
        m_Counters.MonthlyEnergyCounters.Add(new EnergyCounter {
          Timestamp = entry.DateTime,
          WorkPortionTariff1 = ConvertToFloat(entry.SumChannel1Tarif1),
          WorkPortionTariff2 = ConvertToFloat(entry.SumChannel1Tarif2)
        });
      }
      ProgressBarDialog.PerformStep(100);
    }
  }
}
