using System;
using System.Linq;
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC1500.Action
{
    public class UploadConfiguration : PAC1500DeviceAction
    {
        /// <summary>
        /// Initialize a new instance of the UploadConfiguration class.
        /// </summary>
        /// <param name="device">The device associated with the action.</param>
        public UploadConfiguration(Device device, string text)
            : base(device, text)
        {
        }

        /// <summary>
        /// Overridden.
        /// <br />Checks the device.
        /// </summary>
        /// <returns>True, if the device is valid, otherwise False.</returns>
        public override bool DeviceValidation()
        {
            return DeviceValidation(false);
        }

        /// <summary>
        /// Performs application relative verification of this device action.
        /// </summary>
        /// <returns>True if passed.</returns>
        protected override bool VerifyAction(string orderNumber, string serialNumber)
        {
            // The verification result is negated, so the action passes only when the upload
            // picker's Do() returns false.
            return !(UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber).Do());
        }

        public override void Execute()
        {
            // gets all device properties
            var properties = GetDevicePropertiesToBeRead(Device);
            // The full property dump is built only when advanced logging is on and info logging is
            // enabled.
            if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
            {
                logger.Info(CreateDevicePropertyDump(properties));
            }

            // get executor
            var executor = Master.GetExecutor(Protocols.Parameter.RequestTypeEnum.Read, this, properties.Cast<IAddress>().ToArray());


            // Each step advances the bar by an equal share of 100; with 4 steps, each one adds 25.
            var stepSize = Convert.ToDouble(100) / Convert.ToDouble(executor.NumberOfSteps);

            while (executor.Step())
            {
                ProgressBarDialog.PerformStep(stepSize);
            }

            // One more step is added after the loop, so the bar also moves when Step() returns
            // false on the first call.
            ProgressBarDialog.PerformStep(stepSize);
            // Sets the bar to exactly 100, whatever rounding or step count left it at.
            ProgressBarDialog.SetCurrentProgress(100, "");

            if (executor.Result.HasValue)
            {
                Status.SetFromCallStateEnum(executor.Result.Value);
            }
        }

        protected override void FinalizeAction()
        {
            // The parameters are adjusted before listeners are told that the parameter set
            // changed.
            this.Device.AdjustParameter();
            this.Device.TriggerParameterSetChanged();
            base.FinalizeAction();
            // Runs after base.FinalizeAction(), so the edit status reflects the final status: a
            // problematic read leaves the device Undefined, otherwise Synchron.
            this.Device.EditStatus = Status.IsProblematic ? EditStatusEnum.Undefined : EditStatusEnum.Synchron;
        }
    }
}
