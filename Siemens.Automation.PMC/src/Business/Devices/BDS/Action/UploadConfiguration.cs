/*
 * Reads the configuration back from a BDS device through an UploadConfigurationStrategy. It then
 * applies the device's TCP communication parameters through a setter from the strategy factory.
 * Finalization lets the strategy finish before the base class does.
 */
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    public class UploadConfiguration : BDSDeviceAction
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly DeviceActionStrategy m_UploadConfigurationStrategy;
        private readonly IDeviceActionStrategyFactory m_DeviceActionStrategyFactory = new DeviceActionStrategyFactory();

        public UploadConfiguration(Device device, string actionText) : base(device, actionText)
        {
            m_UploadConfigurationStrategy = new UploadConfigurationStrategy(this, s_Logger);
        }

        protected override bool VerifyAction(string orderNumber, string serialNumber)
        {
            var upload = UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber);
            // Inverts the picker's answer: a Do() of true makes VerifyAction return false.
            return !upload.Do();
        }

        public override void Execute()
        {
            m_UploadConfigurationStrategy.Execute();

            // Runs straight after the strategy, whatever status the upload left.
            m_DeviceActionStrategyFactory.CreateTcpCommunicationParametersSetter(Device).Set(Device);
        }

        protected override void FinalizeAction()
        {
            m_UploadConfigurationStrategy.FinalizeAction();

            base.FinalizeAction();
        }
    }
}
