using Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200T.Action {
    /// <summary>
    /// Reads the daily and monthly energy counters of the device.
    /// </summary>
    public class ReadDailyMonthlyEnergyCounter : PAC3200TDeviceAction, IReadDailyMonthlyEnergyCounters {
        #region Fields (1) 

        /// <summary>
        /// All the reading work is handed to the strategy. This class only connects it to the
        /// device action.
        /// </summary>
        private readonly ReadDailyMonthlyEnergyCounterStrategy m_Strategy;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadDailyMonthlyEnergyCounter"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public ReadDailyMonthlyEnergyCounter(Device device, string actionText)
            : base(device, actionText) {
            // The string names the device channel the strategy reads the counters from.
            m_Strategy = new ReadDailyMonthlyEnergyCounterStrategy(this, "Counter/Internal/read energy counter");
        }

        #endregion Constructors 

        #region Properties (1) 

        /// <summary>
        /// Gets the energy counters read from the device.
        /// </summary>
        public DailyMonthlyEnergyCounters EnergyCounters {
            // Holds whatever the strategy last read; it is only meaningful after Execute.
            get { return m_Strategy.EnergyCounters; }
        }

        #endregion Properties 

        #region Methods (1) 

        /// <summary>
        /// Executes the action.
        /// </summary>
        public override void Execute() {
            m_Strategy.Execute();
        }

        #endregion Methods 
    }
}
