/*
 * Checks the device identification through the inherited CheckDeviceIdentification and sets
 * DeviceChangedError when it returns false; a true result leaves Status unchanged.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.TD.Action;

namespace Siemens.Automation.PMC.Business.Devices.TD.Action
{
	public class Ping : TDDeviceAction
	{
		public Ping(Device device, string actionText) : base(device, actionText) { }
		public override void Execute()
		{
			if (!CheckDeviceIdentification())
				Status.SetError<DeviceChangedError>();
		}
	}
}
