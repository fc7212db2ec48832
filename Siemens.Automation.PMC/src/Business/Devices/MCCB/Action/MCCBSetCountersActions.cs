/*
 * Lets the user edit counter values in a SetCountersForm before they are written. Confirmation
 * loads the device's resettable counters, with the energy action passing true and the plain action
 * passing false, and shows the form as a dialog. Execute then passes that same form to
 * SetCounters.
 */
using System;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    public class SetCounters : MCCBDeviceAction
    {
        /// <summary>
        /// This field is assigned only in Confirmation. Confirmation must run before Execute, or
        /// SetCounters receives null.
        /// </summary>
        private SetCountersForm m_DailyWorkCounters;

        public SetCounters(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            var parameters = this.Device.GetResetableCounterList(false);

            m_DailyWorkCounters = new SetCountersForm(parameters, false);

            var form = m_DailyWorkCounters as Form;

            // Any dialog result other than OK marks the status cancelled and returns false. If the
            // cast yields null, no dialog is shown and the action counts as confirmed.
            if (form != null && form.ShowDialog() != DialogResult.OK)
            {
                Status.IsCancelled = true;
                return false;
            }
            return true;
        }

        public override void Execute()
        {
            SetCounters(m_DailyWorkCounters);
        }
    }

    public class SetEnergyCounters : MCCBDeviceAction
    {
        private SetCountersForm m_DailyWorkCounters;

        public SetEnergyCounters(Device device, string actionText)
            : base(device, actionText)
        {
        }
        protected override bool Confirmation()
        {
            var parameters = this.Device.GetResetableCounterList(true);

            m_DailyWorkCounters = new SetCountersForm(parameters, false);

            var form = m_DailyWorkCounters as Form;

            // The cancel rule is the same as in SetCounters.
            if (form != null && form.ShowDialog() != DialogResult.OK)
            {
                Status.IsCancelled = true;
                return false;
            }
            return true;
        }

        public override void Execute()
        {
            SetCounters(m_DailyWorkCounters);
        }
    }
}
