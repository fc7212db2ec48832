/*
 * Uploads the configuration of an MCBEM device by delegating execution and finalization to an
 * UploadConfigurationStrategy built around this action. After an upload without problems, it
 * writes the Modbus address from the device's communication handle into the ModbusAddress
 * parameter so the stored parameters match the address in use.
 */
using log4net;
using System.Reflection;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.MCBEM.Action
{
    public class UploadConfiguration : MCBEMDeviceAction
    {
        private static readonly ILog SLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly DeviceActionStrategy m_UploadConfigurationStrategy;

        public UploadConfiguration(Device device, string actionText) : base(device, actionText)
        {
            m_UploadConfigurationStrategy = new UploadConfigurationStrategy(this, SLogger);
        }

        /// <summary>
        /// Returns the negation of the picker result: true exactly when VerifyUpload(...).Do()
        /// returns false.
        /// </summary>
        protected override bool VerifyAction(string orderNumber, string serialNumber)
        {
            return !UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber).Do();
        }

        public override void Execute()
        {
            m_UploadConfigurationStrategy.Execute();

            if (!Status.IsProblematic)
            {
                Device.ParameterSetProperties.Get<Properties.IProperty>("ModbusAddress").SetValueRaw(Device.Handle.Communication.ModbusAddress);
            }
        }

        /// <summary>
        /// The strategy is finalized before the base action.
        /// </summary>
        protected override void FinalizeAction()
        {
            m_UploadConfigurationStrategy.FinalizeAction();
            base.FinalizeAction();
        }
    }
}
