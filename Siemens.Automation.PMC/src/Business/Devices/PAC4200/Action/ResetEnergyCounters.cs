/*
 * Resets the counters the device lists as resettable. Execute builds a SetCountersForm over that
 * list, resets its entries and marks them all active, then passes the form to SetCounters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
	public class ResetEnergyCounters: PAC4200DeviceAction   
	{
		public ResetEnergyCounters(Device device, string actionText)
			: base(device, actionText)
		{

		}
       
        private SetCountersForm m_DailyWorkCounters;

		public override void Execute()
        {
            // The true argument is passed straight to the device query, and the returned list
            // becomes the form's contents.
            List<IChannel> resetableCounterList = Device.GetResetableCounterList(true);
            // Each Execute replaces the form held in this field.
            m_DailyWorkCounters = new SetCountersForm(resetableCounterList, false);
            m_DailyWorkCounters.ResetAllCounters();
            m_DailyWorkCounters.SetAllActive(true);
            SetCounters(m_DailyWorkCounters);
        }
	}
    
}
