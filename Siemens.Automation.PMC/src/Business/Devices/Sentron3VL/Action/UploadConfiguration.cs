using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;
using System;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL.Action
{
    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *

    /// <summary>
    /// This class implements the uploading of all data from the 3VL device.
    /// </summary>
    public class UploadConfiguration : Sentron3VLDeviceAction
    {
        // =======================================================================

        /// <summary>
        /// Initializes a new instance of the UploadConfiguration class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public UploadConfiguration(Device device, String actionText)
            : base(device, actionText)
        {
        }

        // =======================================================================

        /// <summary>
        /// Check the relevant conditions for executing this action.
        /// </summary>
        /// <param name="orderNumber">The order number</param>
        /// <param name="serialNumber">The serial number</param>
        /// <returns>Check the relevant conditions for executing this action.</returns>
        protected override Boolean VerifyAction(String orderNumber, String serialNumber)
        {
            // VerifyUpload(...).Do() returning true means the upload must not go ahead, so the
            // result is negated.
            return !UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber).Do();
        }

        // =======================================================================

        /// <summary>
        /// Execute this action.
        /// </summary>
        public override void Execute()
        {
            if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
            {
                logger.Info(CreateDevicePropertyDump(GetDevicePropertiesToBeRead()));
            }

            // Prepare and execute the communication for reading all data...

            // prepare the transfer parameters for reading data ...
            var executor = Master.GetExecutor(RequestTypeEnum.Read, this, GetDevicePropertiesToBeRead());

            // The whole bar goes to the read steps. For example, 20 steps give 5 per step, and the
            // last one is added after the loop.
            var incrementTime = Convert.ToDouble(100) / Convert.ToDouble(executor.NumberOfSteps);

            while (executor.Step())
            {
                ProgressBarDialog.PerformStep(incrementTime);

                // current communication quality over simulation modems is so poor,
                // that a delay in communication is required.

                if (this.Device.Handle.Communication.PCInterface == "OverGateway")
                {
                    Thread.Sleep(200);
                }
            }
            ProgressBarDialog.PerformStep(incrementTime);

            if (executor.Result.HasValue)
            {
                Status.SetFromCallStateEnum(executor.Result.Value);
            }

            ProgressBarDialog.SetCurrentProgress(100, "");
        }
        
        protected override void FinalizeAction()
        {
            // Parameters are adjusted before the base finalization, and the change notice is sent
            // only after both have run.
            this.Device.AdjustParameter();       
            base.FinalizeAction();

            this.Device.TriggerParameterSetChanged();

            // Any problematic status leaves the device Undefined instead of Synchron, since the
            // uploaded values may be incomplete.
            this.Device.EditStatus = Status.IsProblematic ? EditStatusEnum.Undefined : EditStatusEnum.Synchron;
        }

        // =======================================================================
    }

    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *
}
