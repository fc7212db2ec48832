/*
 * Reads a configuration from an MCCB through UploadConfigurationStrategy. When that succeeds, it
 * copies the Modbus address the communication layer holds into the device's ModbusAddress
 * property. Upload verification goes through UploadDevicePicker, and finalization runs the
 * strategy's step before the base class's.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    /// <summary>
    /// PMCRT_IMPLEMENTED CMD_UPLOADCONFIGURATION
    /// </summary>
    public class UploadConfiguration : MCCBDeviceAction
    {
        private readonly DeviceActionStrategy m_UploadConfigurationStrategy;

        public UploadConfiguration(Device device, string actionText) : base(device, actionText)
        {
            this.m_UploadConfigurationStrategy = new UploadConfigurationStrategy(this, s_Logger);
        }

        protected override bool VerifyAction(string orderNumber, string serialNumber)
        {
            var tempResult = UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber);
            // Returns the negation of Do(): a result of true from Do() makes this method return
            // false.
            return !tempResult.Do();
        }

        public override void Execute()
        {
            this.m_UploadConfigurationStrategy.Execute();

            // Skipped when the strategy left a problematic status, so a failed upload leaves the
            // address property unchanged.
            if (Status.IsProblematic == false)
            {
                // Update Modbus Address of the Device Information (Mapped for Current COM800 Firmware)
                var modbusAddress = this.Device.ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("ModbusAddress");
                modbusAddress.SetValueRaw(this.Device.Handle.Communication.ModbusAddress);
            }
        }

        protected override void FinalizeAction()
        {
            // The strategy's finalization runs before the base class's.
            this.m_UploadConfigurationStrategy.FinalizeAction();
            base.FinalizeAction();
        }

        #region Logger
        private static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Logger
    }
}
