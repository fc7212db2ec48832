/*
 * Lets the user enter values for the device's resettable counters in a dialog and then writes them
 * to the device. Confirmation checks write protection, builds the dialog and keeps it in a field.
 * Execute hands that same form to SetCounters and disposes it afterwards. Execute therefore needs
 * a prior Confirmation that returned true; otherwise the field is null or already disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using log4net;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class SetEnergyCounters
        : PAC4200DeviceAction
    {
        private SetCountersForm m_DailyWorkCounters;

        public SetEnergyCounters(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            if (!CheckWriteProtection())
            {
                return false;
            }

            List<IChannel> counters = Device.GetResetableCounterList(true);

            m_DailyWorkCounters = new SetCountersForm(counters, false);
            // Any result but OK marks the action cancelled and disposes the dialog at once.
            if (m_DailyWorkCounters.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                Status.IsCancelled = true;
                m_DailyWorkCounters.Dispose();
                return false;
            }

            return true;
        }


        public override void Execute()
        {
            SetCounters(m_DailyWorkCounters);
            m_DailyWorkCounters.Dispose();
        }

    }
}
