/*
 * Writes counter values that the user picked in a dialog to the device. Confirmation shows a
 * SetCountersForm over the resettable counter list and keeps it in m_DailyWorkCounters. Execute
 * then hands that same form to SetCounters. The form is disposed on cancel or at the end of
 * Execute, so Execute relies on a prior Confirmation that returned true.
 */
using Siemens.Automation.PMC.Controls;
using System;

namespace Siemens.Automation.PMC.Business.Devices.PAC3100.Action
{
    /// <summary>
    /// Direction of writing: app to online device
    /// </summary>
    public class SetEnergyCounters : PAC3100DeviceAction
    {
        private SetCountersForm m_DailyWorkCounters = null;
        public SetEnergyCounters(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override Boolean Confirmation()
        {
            var energyCounterList = Device.GetResetableCounterList(true);

            m_DailyWorkCounters = new SetCountersForm(energyCounterList, false);

            // On OK the form is deliberately not disposed, because it carries the user's values
            // into Execute.
            var dialogResult = m_DailyWorkCounters.ShowDialog();
            
            if (dialogResult != System.Windows.Forms.DialogResult.OK)
            {
                Status.IsCancelled = true;
                m_DailyWorkCounters.Dispose();
                return false;
            }
            return true;
        }

        public override void Execute()
        {
            try
            {
                SetCounters(m_DailyWorkCounters);
            }
            finally
            {
                // finally disposes the form even if SetCounters throws.
                m_DailyWorkCounters.Dispose();
            }
        }
    }
}
