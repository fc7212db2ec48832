/*
 * Resets the device's resettable counters. Confirmation shows a SetCountersForm over the counter
 * list and cancels unless the user presses OK. Execute then builds a fresh form over a newly
 * fetched list, resets and activates all counters, and sends them through SetCounters.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Devices.PAC1020.Action;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020.Action
{
    public class ResetEnergyCounters : PAC1020DeviceAction
    {
        private SetCountersForm m_DailyWorkCounters;

        public ResetEnergyCounters(Device device, string actionText) : base(device, actionText) { }

        protected override bool Confirmation()
        {
			List<IChannel> channels = Device.GetResetableCounterList(true);
			m_DailyWorkCounters = new SetCountersForm(channels,false);
			DialogResult result;
			try
			{
				// The form is disposed even if ShowDialog throws. Nothing entered in it is used
				// later, because Execute builds its own form.
				result = m_DailyWorkCounters.ShowDialog();
			}
			finally
			{
				m_DailyWorkCounters.Dispose();
			}
			if (result != DialogResult.OK)
			{
				Status.IsCancelled = true;
				return false;
			}
            return true;
        }

		public override void Execute()
		{
			List<IChannel> channels = Device.GetResetableCounterList(true);
			m_DailyWorkCounters = new SetCountersForm(channels, false);

			m_DailyWorkCounters.ResetAllCounters();
			m_DailyWorkCounters.SetAllActive(true);
			SetCounters(m_DailyWorkCounters);
		}
	}
}
