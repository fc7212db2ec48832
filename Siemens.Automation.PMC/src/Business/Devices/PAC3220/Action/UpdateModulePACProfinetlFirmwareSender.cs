
/*
 * Adds no behavior of its own: the constructor hands the device and action text to the Profinet
 * firmware sender base class, which does the work.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action {
	public class UpdateModulePACProfinetlFirmwareSender : ProfinetFirmwareSender {

		/// <summary>
		/// .ctor
		/// </summary>
		/// <param name="device"></param>
		/// <param name="actionText"></param>
		public UpdateModulePACProfinetlFirmwareSender(Device device, string actionText) : base(device, actionText) {
		}

	}
}
