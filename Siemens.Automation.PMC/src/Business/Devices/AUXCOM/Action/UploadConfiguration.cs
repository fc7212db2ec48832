/*
 * Reads the configuration from an AUXCOM device into the program. The upload is checked through
 * UploadDevicePicker against the order and serial numbers, the upload strategy does the transfer,
 * and on success the Modbus address used for the connection is written into the ModbusAddress
 * property. FinalizeAction lets the strategy finish before the base class finalizes.
 */
using System;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.AUXCOM.Action
{
    public class UploadConfiguration : AUXCOMDeviceAction
    {
        private readonly DeviceActionStrategy m_UploadConfigurationStrategy;

        public UploadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
            m_UploadConfigurationStrategy = new UploadConfigurationStrategy(this, SLogger);
        }

        protected override bool VerifyAction(string orderNumber, string serialNumber)
        {
            // Returns the negation of the picker's Do result.
            return !UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber).Do();
        }

        public override void Execute()
        {
            m_UploadConfigurationStrategy.Execute();

            // Only a successful upload records the connection's Modbus address, so a failed one
            // leaves the property unchanged.
            if (!Status.IsProblematic)
            {
                Device.ParameterSetProperties.Get<IProperty>("ModbusAddress").SetValueRaw(Device.Handle.Communication.ModbusAddress);
            }
        }

        protected override void FinalizeAction()
        {
            // The strategy finalizes first, so base finalization sees the state it leaves.
            m_UploadConfigurationStrategy.FinalizeAction();
            base.FinalizeAction();
        }

        private static readonly ILog SLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
