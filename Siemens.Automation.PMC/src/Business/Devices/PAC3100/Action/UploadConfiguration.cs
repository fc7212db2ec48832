using System.Windows.Forms;

using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.PAC3100.Action
{
    /// <summary>
    /// Defines an action for loading the configuration from the device.
    /// </summary>
    public class UploadConfiguration : PAC3100DeviceAction
    {
        /// <summary>
        /// Creates a new instance of <see cref="UploadConfiguration" />.
        /// </summary>
        /// <param name="device">Device to which the action refers.</param>
        /// <param name="text">Action text.</param>
        public UploadConfiguration(Device device, string text)
            : base(device, text)
        {
        }

        /// <summary>
        /// Checks if the current action can be executed.
        /// </summary>
        /// <param name="orderNumber">Order number.</param>
        /// <param name="serialNumber">Serial Number.</param>
        /// <returns>True if executable, otherwise false.</returns>
        protected override bool VerifyAction(string orderNumber, string serialNumber)
        {
            // The upload is executable only when the picker check reports no mismatch, so the
            // picker result is inverted here.
            return !UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber).Do();
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        public override void Execute()
        {
            if (PowerManagement.AdvancedLogging && DeviceAction.logger.IsInfoEnabled)
            {
                DeviceAction.logger.Info(CreateDevicePropertyDump(GetDevicePropertiesToBeRead()));
            }

            // The same property list drives the executor and the log dump, so both always cover
            // the same parameters.
            var executor = Master.GetExecutor(RequestTypeEnum.Read, this, GetDevicePropertiesToBeRead());

            // Each step advances the bar by an equal share of 100, e.g. 4 steps give 25 per step;
            // a step count of zero yields infinity.
            double increment = System.Convert.ToDouble(100) / System.Convert.ToDouble(executor.NumberOfSteps);

            while (executor.Step())
            {
                ProgressBarDialog.PerformStep(increment);
            }

            // Forces the bar to a full 100 because summed floating-point increments may stop just
            // short of it.
            ProgressBarDialog.SetCurrentProgress(100, string.Empty);
        }

        /// <summary>
        /// Finalizes the current action.
        /// </summary>
        protected override void FinalizeAction()
        {
            // Parameters are adjusted before the change event fires, so listeners see the adjusted
            // set.
            Device.AdjustParameter();
            Device.TriggerParameterSetChanged();
            base.FinalizeAction();

            // A problematic status leaves the edit state undefined; only a clean read marks the
            // device as synchronous with the hardware.
            Device.EditStatus = Status.IsProblematic ? EditStatusEnum.Undefined : EditStatusEnum.Synchron;
        }
    }
}
