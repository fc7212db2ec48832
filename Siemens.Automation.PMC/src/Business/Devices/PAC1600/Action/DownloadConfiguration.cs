/*
 * Writes the configuration to the device through a strategy that uses single-write requests, then
 * saves the parameters if the write left no problem.
 */
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.PAC1600.Action
{
    public class DownloadConfiguration : PAC1600DeviceAction
    {
        private readonly DeviceActionStrategy m_DownloadConfigurationStrategy;

        public DownloadConfiguration(Device device, string actionText) : base(device, actionText)
        {
            m_DownloadConfigurationStrategy = new DownloadConfigurationStrategy(this, s_Logger, RequestTypeEnum.SingleWrite);
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            // Without write access nothing is sent and nothing is saved.
            if (NoWriteAccess)
            {
                return;
            }

            m_DownloadConfigurationStrategy.Execute();

            // A problematic status skips SaveParameters, so parameters are saved only after a
            // write without problems.
            if (Status.IsProblematic)
            {
                return;
            }

            SaveParameters();
        }

        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
