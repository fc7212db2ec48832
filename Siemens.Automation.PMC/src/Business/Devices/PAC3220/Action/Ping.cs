/*
 * Checks that the connected device is of the expected type. Execute calls CheckDeviceType, which
 * also fills the IM0 identification data exposed through IIM0DataProvider. Until Execute runs,
 * that data is IMData.NullData. A type mismatch records WrongHardwareConfigurationError. The
 * password check always passes.
 */
using System;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class Ping : PAC3220DeviceAction, IIM0DataProvider
    {
        private IMData m_Im0Data = IMData.NullData;

        public Ping(Device device, string text)
            : base(device, text)
        {
        }

        IMData IIM0DataProvider.Im0Data
        {
            get { return m_Im0Data; }
        }

        public override bool CheckPasswordRequirement()
        {
            return true;
        }

        public override void Execute()
        {
            // m_Im0Data is filled through the out parameter even when the check fails.
            if (!CheckDeviceType("PAC3220", out m_Im0Data))
            {
                this.Status.SetError<WrongHardwareConfigurationError>();
                return;
            }
        }
    }
}
