/*
 * Pings a DSP800 by checking that the connected device still identifies as "DSP800". The IM0 data
 * read during that check is exposed through IIM0DataProvider. A mismatch sets a
 * DeviceChangedError.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;

namespace Siemens.Automation.PMC.Business.Devices.DSP800.Action
{
    public class Ping : DSP800DeviceAction, IIM0DataProvider
    {
        IMData IIM0DataProvider.Im0Data
        {
            get { return m_DeviceIm0Data; }
        }

        /// <summary>
        /// Holds NullData until Execute fills it from the device type check.
        /// </summary>
        private IMData m_DeviceIm0Data = IMData.NullData;

        public Ping(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override bool CheckPasswordRequirement()
        {
            return true;
        }

        public override void Execute()
        {
            if (!CheckDeviceType("DSP800", out m_DeviceIm0Data))
            {
                Status.SetError<DeviceChangedError>();
            }
        }
    }
}
