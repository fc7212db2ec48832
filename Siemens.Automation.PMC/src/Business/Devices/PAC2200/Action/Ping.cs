/*
 * Checks that the device reports itself as PAC2200 or, failing that, PAC2200CLP, and keeps the IM0
 * data of the last check for IIM0DataProvider. If neither matches, a wrong-hardware error is set.
 * The password requirement always passes.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
	public class Ping : PAC2200DeviceAction, IIM0DataProvider
	{
		private IMData m_DeviceIm0Data = IMData.NullData;

		IMData IIM0DataProvider.Im0Data
		{
			get { return this.m_DeviceIm0Data; }
		}

		public Ping(Device device, string text)
			: base(device, text) { }

		public override bool CheckPasswordRequirement()
		{
			return true;
		}

		public override void Execute()
		{
			if (!this.CheckDeviceType("PAC2200", out this.m_DeviceIm0Data) && !this.CheckDeviceType("PAC2200CLP", out this.m_DeviceIm0Data))
			{
				this.Status.SetError<WrongHardwareConfigurationError>();
			}
		}
	}
}
