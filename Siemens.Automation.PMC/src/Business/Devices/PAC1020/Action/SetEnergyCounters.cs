/*
 * Sets counter values on the device. Confirmation shows a SetCountersForm built from
 * GetResetableCounterList(true) and treats any result other than OK as a cancel. Execute then
 * writes that form's values.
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
    public class SetEnergyCounters : PAC1020DeviceAction
    {
        private SetCountersForm m_DailyWorkCounters;

        public SetEnergyCounters(Device device, string actionText) : base(device, actionText) { }

        protected override bool Confirmation()
        {
			List<IChannel> channels = Device.GetResetableCounterList(true);
			m_DailyWorkCounters = new SetCountersForm(channels,false);
			if (m_DailyWorkCounters.ShowDialog() != DialogResult.OK)
			{
				Status.IsCancelled = true;
				return false;
			}
            return true;
        }

		public override void Execute()
		{
			// This depends on the form kept from Confirmation, so the two must run in that order.
			SetCounters(m_DailyWorkCounters);
		}
	}
}
