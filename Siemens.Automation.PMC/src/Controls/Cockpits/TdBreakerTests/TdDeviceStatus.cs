/*
 * Reports two TD device states, ETU ready and test log full, by reading named runtime info
 * channels from the device's parameter set and converting their values to bool.
 */
using Siemens.Automation.PMC.Business.Devices.TD;
using Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests._Interfaces;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    internal class TdDeviceStatus : ITdStatus
    {
        private readonly TDDevice m_TdDevice;

        public TdDeviceStatus(TDDevice tdDevice)
        {
            m_TdDevice = tdDevice;
        }

        public bool IsEtuReady()
        {
            // Nothing is cached, so each call reflects the channel's current value.
            return m_TdDevice.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_ETU_READY").Value.ToBool();
        }

        public bool IsTdLogFull()
        {
            return m_TdDevice.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_TEST_LOG_FULL").Value.ToBool();
        }
    }
}
