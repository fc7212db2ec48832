/*
 * Device action that hands its whole execution to a DownloadConfigurationStrategy, built once in
 * the constructor from this action, the class logger and RequestTypeEnum.SingleWrite. Confirmation
 * uses StandardConfirmation.
 */
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices.MCBEM.Action
{
    public class DownloadConfiguration : MCBEMDeviceAction
    {
        #region Members

        private static readonly ILog SLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly DeviceActionStrategy m_DownloadConfigurationStrategy;

        #endregion

        #region Ctor

        public DownloadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
            // The strategy is created once per action instance, and each Execute call reuses it
            // with the logger that every instance shares.
            m_DownloadConfigurationStrategy = new DownloadConfigurationStrategy(this, SLogger, RequestTypeEnum.SingleWrite);
        }

        #endregion

        #region DeviceAction Overrides

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            m_DownloadConfigurationStrategy.Execute();
        }

        #endregion
    }
}
