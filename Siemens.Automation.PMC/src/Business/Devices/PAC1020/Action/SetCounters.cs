/*
 * Lets the user set device counters. Confirmation fills a SetCountersForm from the list returned
 * by GetResetableCounterList(false) and shows it. Execute sends the values held by that same form
 * instance.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Devices.PAC1020.Action;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020.Action
{
	public class SetCounters : PAC1020DeviceAction
	{
		private SetCountersForm dailyWorkCounters;

		public SetCounters(Device device, string actionText) : base(device, actionText)
		{
		}

		protected override bool Confirmation()
		{
			System.Collections.Generic.List<IChannel> channels = Device.GetResetableCounterList(false);
			dailyWorkCounters = new SetCountersForm(channels,false);
			// Any result other than OK marks the action cancelled and stops it here.
			if (dailyWorkCounters.ShowDialog() != DialogResult.OK)
			{
				Status.IsCancelled = true;
				return false;
			}
			return true;
		}

		public override void Execute()
		{
			// This uses the form from Confirmation, so Confirmation must have run and returned
			// true first.
			SetCounters(dailyWorkCounters);
		}
	}
}
