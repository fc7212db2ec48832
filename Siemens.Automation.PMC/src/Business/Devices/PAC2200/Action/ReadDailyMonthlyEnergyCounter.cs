/*
 * Reads the device's daily and monthly energy counters by handing Execute to a
 * ReadDailyMonthlyEnergyCounterStrategy built with this action and a fixed path string.
 * EnergyCounters returns whatever that strategy currently holds.
 */
using Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
	public class ReadDailyMonthlyEnergyCounter : PAC2200DeviceAction, IReadDailyMonthlyEnergyCounters
	{
		private readonly ReadDailyMonthlyEnergyCounterStrategy m_Strategy;

		/// <summary>
		/// Gets Daily and Monthly Energy Counters.
		/// </summary>
		public DailyMonthlyEnergyCounters EnergyCounters
		{
			get { return this.m_Strategy.EnergyCounters; }
		}

		public ReadDailyMonthlyEnergyCounter(Device device, string actionText)
			: base(device, actionText)
		{
			this.m_Strategy = new ReadDailyMonthlyEnergyCounterStrategy(this, "Counter/Internal/read energy counter");
		}

		public override void Execute()
		{
			this.m_Strategy.Execute();
		}
	}
}
