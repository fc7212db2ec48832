/*
 * A PAC4200 action that takes all its behaviour from ResetDailyWorkCounters and only forwards the
 * device and action text.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
	public class ResetDailyMonthlyEnergyCounter: ResetDailyWorkCounters
	{
		public ResetDailyMonthlyEnergyCounter( Device device, string actionText)
			: base(device, actionText)
		{

		}

	}
	
}
