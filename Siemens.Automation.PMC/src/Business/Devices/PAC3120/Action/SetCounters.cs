/*
 * Shows the resettable counters in a dialog during confirmation, then writes the chosen values in
 * Execute. Confirmation stores the form in m_DailyWorkCounters, and Execute passes it to the
 * inherited SetCounters method. Confirmation must therefore run and succeed before Execute.
 */
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    public class SetCounters : PAC3120DeviceAction
    {
        /// <summary>
        /// Protected so that SetEnergyCounters can fill it in its own Confirmation.
        /// </summary>
        protected SetCountersForm m_DailyWorkCounters;

        public SetCounters(Device device, string actionText) : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            var counters = Device.GetResetableCounterList(false);
            m_DailyWorkCounters = new SetCountersForm(counters, false);

            // Any result other than OK, such as closing the dialog, marks the action as cancelled.
            if (m_DailyWorkCounters.ShowDialog() != DialogResult.OK)
            {
                Status.IsCancelled = true;
                return false;
            }

            return true;
        }

        public override void Execute()
        {
            if (!CheckWriteProtection(WriteProtectionScopes.General))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return;
            }

            SetCounters(m_DailyWorkCounters);
        }
    }
}
