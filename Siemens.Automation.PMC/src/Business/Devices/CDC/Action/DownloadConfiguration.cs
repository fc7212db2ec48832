using System;
using Siemens.Automation.PMC.Protocols;
using Protocol = Siemens.Automation.PMC.Protocols.Parameter;
using System.Linq;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.CDC.Action
{
    /// <summary>
    /// DownloadConfiguration class downloads user parameter and configuration to the device.
    /// </summary>
    public class DownloadConfiguration : CDCDeviceAction
    {
        /// <summary>
        /// Constructor of the download configuration action.
        /// </summary>
        /// <param name="device">Device</param>
        /// <param name="actionText">actionText</param>
        public DownloadConfiguration(Device device, string actionText)
            : base(device, actionText)
        { }


        #region DeviceAction.Confirmation
        /// <summary>
        /// Confirmation stops at the write-protection check, so the standard confirmation is only
        /// shown for a device that may be written.
        /// </summary>
        protected override bool Confirmation()
        {
            if (!CheckWriteProtection())
            {
                return false;
            }

            return StandardConfirmation();
        }
        #endregion


        #region DeviceAction.Execute
        /// <summary>
        /// This is the implementation of download.
        /// </summary>
        public override void Execute()
        {
            // Create download command for writing object list (user parameter and configuration)
            Protocol.RequestTypeEnum requestType = PasswordProtected ?
                 Protocol.RequestTypeEnum.WriteConfigurationWithPassword :
                 Protocol.RequestTypeEnum.WriteConfiguration;

            // The same property list is logged, converted to addresses for the executor and used
            // to size the progress steps.
            var devicePropertiesToBeWritten = GetDevicePropertiesToBeWritten();

            // build command and execute
            if (logger.IsDebugEnabled) { logger.Debug(CreateDevicePropertyDump(devicePropertiesToBeWritten)); }
            ICommandExecutor executor = Master.GetExecutor(requestType, this, devicePropertiesToBeWritten.Cast<IAddress>().ToArray());
            // Each executor step advances the bar by an equal share of 100, so 4 steps give 25 per
            // step and the bar ends near 100 when all steps have run.
            double progressPart4Step = Convert.ToDouble(100) / Convert.ToDouble(executor.NumberOfSteps);
            while (executor.Step())
            {
                ProgressBarDialog.PerformStep(progressPart4Step);
            }

            // Only check for 'IsProblematic' (and not for 'HasError') to allow warnings.
            if (Status.IsProblematic || executor.IsResultGotNotFinishedValue())
            {
                // A result reported as not finished is copied into the status so the caller sees
                // why the download stopped before completion.
                if (executor.IsResultGotNotFinishedValue()) { Status.SetFromCallStateEnum(executor.Result.Value); }
                return;
            }

            this.ProgressBarDialog.SetCurrentProgress(100, string.Empty);

            // Slow down the thread a little, the ProgressBar needs some time to hide.
            // A few milliseconds wouldn't be enough.
            Thread.Sleep(500);

            // The device is marked as synchron only after a download without problems; every early
            // return leaves the edit status as it was.
            this.Device.EditStatus = EditStatusEnum.Synchron;
        }
        #endregion
    }
}
