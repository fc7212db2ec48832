/*
 * Works like SetCounters, except that the dialog lists counters fetched with
 * GetResetableCounterList(true) instead of false. Execute, with its write-protection check and
 * counter write, is inherited unchanged.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    /// <summary>
    /// This action sets the energy counters.
    /// </summary>
    public class SetEnergyCounters : SetCounters
    {
        public SetEnergyCounters(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            //Get all counter
            List<IChannel> counters = Device.GetResetableCounterList(true);
            //Init counter screen
            m_DailyWorkCounters = new SetCountersForm(counters, false);

            // As in the base class, a result other than OK sets IsCancelled and returns false. The
            // new form still replaces any earlier one in m_DailyWorkCounters.
            if (m_DailyWorkCounters.ShowDialog() != DialogResult.OK)
            {
                Status.IsCancelled = true;
                return false;
            }
            return true;
        }
    }
}
