using System;
using System.Linq;
using System.Threading;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    /// <summary>
    /// Writes the edited parameter set to the online device.
    /// </summary>
    public class DownloadConfiguration : PAC4200DeviceAction
    {
        public DownloadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            var deviceProperties = GetDevicePropertiesToBeWritten();
            if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
            {
                logger.Info(CreateDevicePropertyDump(deviceProperties));
            }

            ICommandExecutor commandExecutor = Master.GetExecutor(RequestTypeEnum.Write, this, deviceProperties.Cast<IAddress>().ToArray());
            double progressBarStep = Convert.ToDouble(100) / Convert.ToDouble(commandExecutor.NumberOfSteps);
            while (commandExecutor.Step())
                ProgressBarDialog.PerformStep(progressBarStep);

            if (commandExecutor.IsResultGotNotFinishedValue())
            {
                Status.SetFromCallStateEnum(commandExecutor.Result.Value);
                return;
            }

            ProgressBarDialog.SetCurrentProgress(100.0, "");
            Thread.Sleep(500);

            this.Device.EditStatus = EditStatusEnum.Synchron;
        }
    }
}
