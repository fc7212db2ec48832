/*
 * Uploads a configuration to an ATC5300 device as a device action that hands its work to
 * UploadConfigurationStrategy. Execute first stores the software, hardware and parameter revisions
 * in the device's parameter set, then runs the strategy. FinalizeAction finalizes the strategy
 * before the base action.
 */
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using System.Reflection;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.ATC5300.Action
{
    public class UploadConfiguration : ATC5300DeviceAction
    {
        private readonly DeviceActionStrategy m_UploadConfigurationStrategy;

        public UploadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
            // The strategy receives this action and this class's logger.
            m_UploadConfigurationStrategy = new UploadConfigurationStrategy(this, s_Logger);
        }

        protected override void FinalizeAction()
        {
            m_UploadConfigurationStrategy.FinalizeAction();
            base.FinalizeAction();
        }

        public override void Execute()
        {
            // The revisions are written raw, and all three are set before the strategy executes.
            Device.ParameterSetProperties.Get<IProperty>("SoftwareRevision").SetValueRaw(SoftwareVersion);
            Device.ParameterSetProperties.Get<IProperty>("HardwareRevision").SetValueRaw(HardwareVersion);
            Device.ParameterSetProperties.Get<IProperty>("ParameterRevision").SetValueRaw(ParameterVersion);
            m_UploadConfigurationStrategy.Execute();

        }

        #region Logger

        private static readonly ILog s_Logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

    }
}
