
namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action {
	/// <summary>
	/// Adds nothing to ProfinetFirmwareSender; the base class does all sending for the given
	/// device. The PROFINET module update runs only while this action is found for the device.
	/// </summary>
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
