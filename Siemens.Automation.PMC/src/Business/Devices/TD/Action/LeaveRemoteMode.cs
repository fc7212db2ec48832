/*
 * Execute only calls the inherited LeaveRemoteMode method, which has the same name as this class.
 */
using Siemens.Automation.PMC.Business.Devices.TD.Action;

namespace Siemens.Automation.PMC.Business.Devices.TD.Action
{
	public class LeaveRemoteMode : TDDeviceAction
	{
		public LeaveRemoteMode(Device device, string actionText) : base(device, actionText) { }

		public override void Execute()
		{
			LeaveRemoteMode();
		}
	}
}
