using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    /// <summary>
    /// This action reset all energy counters.
    /// </summary>
    public class ResetEnergyCounters : PAC3120DeviceAction
    {
        private SetCountersForm m_DailyWorkCounters;

        public ResetEnergyCounters(Device device, string actionText) : base(device, actionText)
        {
        }

        /// <summary>
        /// Resets every resettable energy counter without showing the dialog; values are zeroed in
        /// the form and then written.
        /// </summary>
        public override void Execute()
        {
            //Get all counter 
            List<IChannel> counters = Device.GetResetableCounterList(true);
            //Init counter screen
            m_DailyWorkCounters = new SetCountersForm(counters, false);

            //Fill all counters
            m_DailyWorkCounters.ResetAllCounters();
            // Every counter has to be marked active, otherwise SetCounters would leave it out of
            // the write.
            m_DailyWorkCounters.SetAllActive(true);

            //Set all counters
            SetCounters(m_DailyWorkCounters);
        }
    }
}
