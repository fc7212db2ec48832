/*
 * Reads a PAC1020 device's configuration into the project. An upload picker first checks the order
 * and serial numbers. Execute steps a read executor over the properties to read while moving the
 * progress bar. FinalizeAction adjusts the parameters, announces the change and sets the edit
 * status.
 */
using Siemens.Automation.PMC.Business.Devices.PAC1020;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020.Action
{
	public class UploadConfiguration : PAC1020DeviceAction
	{
		public UploadConfiguration(Device device, string text) : base(device, text)
		{
		}

		protected override bool VerifyAction(string orderNumber, string serialNumber)
		{
			bool isUploadOk = UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber).Do();
			// The picker's result is inverted before it is returned.
			return !isUploadOk;
		}

		public override void Execute()
		{
			if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
			{
                logger.Info(CreateDevicePropertyDump(GetDevicePropertiesToBeRead()));
			}
			Protocols.ICommandExecutor executor = Master.GetExecutor(Protocols.Parameter.RequestTypeEnum.Read, this, GetDevicePropertiesToBeRead());
			double progressBarIncrement = System.Convert.ToDouble(100) / System.Convert.ToDouble(executor.NumberOfSteps);
			while (executor.Step())
			{
				ProgressBarDialog.PerformStep(progressBarIncrement);
			}
			ProgressBarDialog.SetCurrentProgress(100.0, "");
		}

        protected override void FinalizeAction()
        {
            // Parameters are adjusted and the change announced before the base finalization. The
            // edit status is set last so that it reflects the final action status.
            Device.AdjustParameter();
            Device.TriggerParameterSetChanged();
            base.FinalizeAction();
            Device.EditStatus = (Status.IsProblematic ? EditStatusEnum.Undefined : EditStatusEnum.Synchron);
        }
    }
}
