/*
 * Runs the device's configuration upload by handing execution and finalization to an
 * UploadConfigurationStrategy. VerifyAction consults UploadDevicePicker with the device's order
 * and serial numbers.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using System;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Dcp;
using log4net;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices.DSP800.Action
{
    public class UploadConfiguration : DSP800DeviceAction
    {   
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly DeviceActionStrategy uploadConfigurationStrategy;

        public UploadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
            // The strategy receives this action and the class logger, so its log entries appear
            // under this type.
            this.uploadConfigurationStrategy = new UploadConfigurationStrategy(this, s_Logger);
        }

        protected override bool VerifyAction(string orderNumber, string serialNumber)
        {
            // Returns the negation of the picker's Do() result, so a true from Do() makes
            // verification return false.
            return !UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber).Do();
        }

        /// <summary>
        /// Executes the specified action.
        /// </summary>
        public override void Execute()
        {
            this.uploadConfigurationStrategy.Execute();
        }

        protected override void FinalizeAction()
        {
            // The strategy finalizes before the base class finalizes the action.
            this.uploadConfigurationStrategy.FinalizeAction();
            base.FinalizeAction();
        }
    }
}
