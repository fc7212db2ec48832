/*
 * Uses the SetCounters flow, inheriting Execute unchanged. Only Confirmation differs: it builds
 * the form from GetResetableCounterList(true) instead of false.
 */
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class SetEnergyCounters : SetCounters
    {
        #region Construction and Destruction

        public SetEnergyCounters(Device device, string actionText)
            : base(device, actionText)
        {
        }

        #endregion

        #region Methods

        protected override bool Confirmation()
        {
            // The true argument is the only change from the base Confirmation; the dialog handling
            // and the cancel marking are repeated as they are.
            var resetableCounterList = Device.GetResetableCounterList(true);
            m_DailyWorkCounters = new SetCountersForm(resetableCounterList, false);
            if (m_DailyWorkCounters.ShowDialog() != DialogResult.OK)
            {
                Status.IsCancelled = true;
                return false;
            }
            return true;
        }

        #endregion
    }
}
