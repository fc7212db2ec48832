/*
 * Uploads the device configuration over HTTP by delegating to an UploadConfigurationStrategy
 * created once per action instance. VerifyAction asks UploadDevicePicker to check the device's
 * order and serial numbers. FinalizeAction lets the strategy finish before the base finalization
 * runs.
 */
namespace Siemens.Automation.PMC.Business.Devices.BCM.Action
{
    using System.Reflection;

    using log4net;

    using Siemens.Automation.PMC.Controls;

    /// <summary>
    /// DeviceActionButton: Upload Configuration from the Device
    /// </summary>
    public class UploadConfiguration : BCMDeviceAction
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly DeviceActionStrategy uploadConfigurationStrategy;

        /// <summary>
        /// Initializes a new instance of the <see cref="UploadConfiguration" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public UploadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
            uploadConfigurationStrategy = new UploadConfigurationStrategy(this, s_Logger);
        }

        protected override void FinalizeAction()
        {
            uploadConfigurationStrategy.FinalizeAction();
            base.FinalizeAction();
        }
        /// <summary>
        /// DeviceValidation cancels the action when this returns false, so a true result from the
        /// picker's Do cancels the upload.
        /// </summary>
        protected override bool VerifyAction(string orderNumber, string serialNumber)
        {
            return !UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber).Do();
        }

        protected override bool PrepareCommunication()
        {
            ComInterfaceEnum = ComInterfaceEnum.Http;
            return true;
        }

        public override void Execute()
        {
            uploadConfigurationStrategy.Execute();
        }
    }
}
