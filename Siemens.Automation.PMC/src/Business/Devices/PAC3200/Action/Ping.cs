/*
 * Checks that the connected device reports the PAC3200 type and keeps its IM0 identification data
 * for IIM0DataProvider callers. If the check fails, the action is marked with a
 * wrong-hardware-configuration error.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action {
    /// <summary> use this ping as a flag only or in combination with device validation
    /// </summary>
    public class Ping : PAC3200DeviceAction, IIM0DataProvider
    {
        IMData IIM0DataProvider.Im0Data => m_DeviceIm0Data;
        /// <summary>
        /// Starts as IMData.NullData, so the provider returns a defined value before Execute runs
        /// or when CheckDeviceType writes nothing usable.
        /// </summary>
        private IMData m_DeviceIm0Data = IMData.NullData;

        public Ping(Device device, string text) : base(device, text)
        {
        }

        public override bool CheckPasswordRequirement()
        {
            return true;
        }

        public override void Execute()
        {
            bool result = this.CheckDeviceType(
                "PAC3200",
                out m_DeviceIm0Data);
            if (!result)
            {
                this.Status.SetError<Business.Devices.DeviceActionError.WrongHardwareConfigurationError>();
            }
        }
    }
}
