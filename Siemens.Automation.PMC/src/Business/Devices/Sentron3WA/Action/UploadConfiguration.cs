using log4net;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    /// <summary>
    /// Reads the configuration of a 3WA into the device by passing the work to an UploadConfigurationStrategy.
    /// </summary>
    public class UploadConfiguration : Sentron3WADeviceAction
    {
        private readonly DeviceActionStrategy m_UploadConfigurationStrategy;
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public UploadConfiguration(Device device, string actionText) : base(device, actionText)
        {
            m_UploadConfigurationStrategy = new UploadConfigurationStrategy(this, s_Logger);
        }

        protected override void FinalizeAction()
        {
            m_UploadConfigurationStrategy.FinalizeAction();
            base.FinalizeAction();
        }

        public override void Execute()
        {
            m_UploadConfigurationStrategy.Execute();
        }
    }
}
