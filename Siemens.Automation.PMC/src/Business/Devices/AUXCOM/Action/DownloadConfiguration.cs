/*
 * Runs a configuration download for this device. Execute hands the work to a strategy object built
 * with a single-write request type, and confirmation uses the standard confirmation.
 */
using log4net;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols.Parameter;
using System;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices.AUXCOM.Action
{
    public class DownloadConfiguration : AUXCOMDeviceAction
    {
        private readonly DeviceActionStrategy m_DownloadConfigurationStrategy;


        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadConfiguration"/> class.
        /// </summary>
        /// <param name="device">Device</param>
        /// <param name="actionText">Display Text</param>
        public DownloadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
            // SLogger is a static readonly field, so it is already set when this instance
            // constructor passes it to the strategy together with this action.
            m_DownloadConfigurationStrategy = new DownloadConfigurationStrategy(this, SLogger, RequestTypeEnum.SingleWrite);
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }


        public override void Execute()
        {
            m_DownloadConfigurationStrategy.Execute();
        }

        private static readonly ILog SLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    }
}
