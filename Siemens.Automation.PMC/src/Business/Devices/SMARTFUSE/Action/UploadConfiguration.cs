/*
 * Reads the configuration from a SMARTFUSE device through an UploadConfigurationStrategy. The
 * upload is checked against the order and serial number before it runs. After a successful run,
 * the Modbus address currently used to talk to the device is stored in the parameter set.
 * Finalization runs the strategy's own cleanup first, then the base cleanup.
 */
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols.Modbus;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices.SMARTFUSE.Action
{
    public class UploadConfiguration : SMARTFUSEDeviceAction
    {
        private readonly DeviceActionStrategy m_UploadConfigurationStrategy;
        static readonly ILog SLogger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public UploadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
            m_UploadConfigurationStrategy = new UploadConfigurationStrategy(this, SLogger);
        }

        protected override bool VerifyAction(string orderNumber, string serialNumber)
        {
            // The result of the picker's Do() is inverted before it is returned.
            return !UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber).Do();
        }

        public override void Execute()
        {
            m_UploadConfigurationStrategy.Execute();

            // The address is written raw only when the strategy left no problematic status, so a
            // failed upload leaves the property unchanged.
            if (!Status.IsProblematic)
            {
                Device.ParameterSetProperties.Get<IProperty>
                    ("ModbusAddress").
                    SetValueRaw(Device.Handle.Communication.ModbusAddress);
            }
        }

        protected override void FinalizeAction()
        {
            m_UploadConfigurationStrategy.FinalizeAction();

            base.FinalizeAction();
        }
    }
}
