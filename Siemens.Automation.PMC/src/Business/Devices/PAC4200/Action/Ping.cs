/*
 * Checks that the target device reports itself as a PAC4200 and keeps the identification data read
 * during that check. Callers holding the action as an IIM0DataProvider can read that data after
 * Execute has run.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class Ping 
        : PAC4200DeviceAction, IIM0DataProvider
    {
        #region Fields, properties and delegates

        /// <summary>
        /// Only Execute sets this, through the out argument of CheckDeviceType; before Execute
        /// runs, the interface property returns null.
        /// </summary>
        private IMData m_Im0Data;
        IMData IIM0DataProvider.Im0Data { get { return m_Im0Data; } }

        #endregion


        #region Construction and Destruction

        public Ping(Device device, string actionText)
            : base(device, actionText)
        {
        }
        #endregion

        #region Public methods and methods for Properties

        public override bool CheckPasswordRequirement()
        {
            // The status is the only interesting thing i would say.
            return true;
        }

        public override void Execute()
        {
            // A mismatch marks the action's status with a hardware-configuration error rather than
            // throwing.
            if (!CheckDeviceType("PAC4200", out m_Im0Data))
            {
                Status.SetError<Siemens.Automation.PMC.Business.Devices.DeviceActionError.WrongHardwareConfigurationError>();
            }

        }
        #endregion
    }
}
