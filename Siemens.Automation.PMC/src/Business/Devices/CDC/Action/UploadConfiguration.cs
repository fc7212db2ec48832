/*
 * Reads a device's configuration within one device action. Prepare records the host address.
 * Execute reads the device properties step by step, advances the progress dialog as it goes, and
 * then applies the TCP communication parameters. FinalizeAction publishes the changed parameters
 * and sets the edit status from the outcome.
 */
using System;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.CDC.Action
{
    public class UploadConfiguration : CDCDeviceAction
    {
        private string m_OriginalIPAddress = "";
        private readonly IDeviceActionStrategyFactory m_DeviceActionStrategyFactory = new DeviceActionStrategyFactory();

        public UploadConfiguration(Device device, string text)
            : base(device, text)
        {
        }

        public override Boolean Prepare()
        {
            m_OriginalIPAddress = Device.GetEthernetInterface().HostAddress.ToStorageString();
            return base.Prepare();
        }


        protected override bool VerifyAction(string orderNumber, string serialNumber)
        {
            // Returns true exactly when the upload picker's verification returns false.
            return UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber).Do() == false;
        }

        public override void Execute()
        {
            if (PowerManagement.AdvancedLogging && DeviceAction.logger.IsInfoEnabled)
            {
                DeviceAction.logger.Info(CreateDevicePropertyDump(GetDevicePropertiesToBeRead()));
            }
            ICommandExecutor executor = Master.GetExecutor(Protocols.Parameter.RequestTypeEnum.Read, this, GetDevicePropertiesToBeRead());
            // Example: 4 steps gives 25 per step. The loop plus the extra step after it can pass
            // 100, so progress is then set to 100 explicitly. With zero steps, the double division
            // yields infinity instead of throwing.
            double stepSize = Convert.ToDouble(Convert.ToDouble(100)/Convert.ToDouble(executor.NumberOfSteps));
            while (executor.Step())
            {
                ProgressBarDialog.PerformStep(stepSize);
            }
            ProgressBarDialog.PerformStep(stepSize);
            ProgressBarDialog.SetCurrentProgress(100, "");
            m_DeviceActionStrategyFactory.CreateTcpCommunicationParametersSetter(Device).Set(Device);
            // The status changes only when the executor produced a result.
            if (executor.Result.HasValue)
            {
                Status.SetFromCallStateEnum(executor.Result.Value);
            }
        }

        protected override void FinalizeAction()
        {
            Device.TriggerParameterSetChanged();
            base.FinalizeAction();
            // The edit status is set after the base finalization, based on the status as it stands
            // at that point.
            Device.EditStatus = Status.IsProblematic ? EditStatusEnum.Undefined : EditStatusEnum.Synchron;
        }
    }
}
