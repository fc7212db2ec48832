/*
 * Inherits all behaviour from LoadTestDataToPC and declares only a pass-through constructor.
 */
namespace Siemens.Automation.PMC.Business.Devices.TD.Action
{
	public class LoadTestDataFromFileDeviceAction : LoadTestDataToPC
	{
		public LoadTestDataFromFileDeviceAction(Device device, string actionText) : base(device, actionText) { }
	}
}
