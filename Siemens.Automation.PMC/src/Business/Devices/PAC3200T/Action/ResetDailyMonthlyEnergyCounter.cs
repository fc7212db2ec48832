

/*
 * Resets a PAC3200T's daily and monthly energy counters. The action only forwards Confirmation and
 * Execute to a reset strategy that the constructor creates once, with this action as its owner.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC3200T.Action
{
	public class ResetDailyMonthlyEnergyCounter : PAC3200TDeviceAction
	{

		private readonly ResetDailyMonthlyEnergyCounterStrategy m_ResetDailyMonthlyEnergyCounterStrategy;

		public ResetDailyMonthlyEnergyCounter(Device device, string actionText)
			: base(device, actionText)
		{

			m_ResetDailyMonthlyEnergyCounterStrategy = new ResetDailyMonthlyEnergyCounterStrategy(this);

		}

		protected override bool Confirmation()
		{

			return m_ResetDailyMonthlyEnergyCounterStrategy.Confirmation();

		}
		public override void Execute()
		{

			m_ResetDailyMonthlyEnergyCounterStrategy.Execute();

		}
	}
}
