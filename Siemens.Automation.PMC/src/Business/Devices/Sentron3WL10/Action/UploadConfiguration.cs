/*
 * Reads a Sentron 3WL10 device's configuration into the project. Execute steps a read executor
 * over the properties to be read and advances the progress bar by an equal share per step.
 * FinalizeAction adjusts the parameters, signals the change and sets the edit status from the
 * outcome.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;


namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Action
{
	internal class UploadConfiguration : Sentron3WL10DeviceAction
	{
		public UploadConfiguration(Device device, string text)
			: base(device, text)
		{
			DetectHwSwAlaram = true;
		}

		public override void Execute()
		{
			List<Siemens.Automation.PMC.Business.Properties.IDeviceProperty> parameters = GetDevicePropertiesToBeRead(Device);

			if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
			{
				logger.Info(CreateDevicePropertyDump(parameters));
			}


			Siemens.Automation.PMC.Protocols.ICommandExecutor executor = Master.GetExecutor(RequestTypeEnum.Read, this, GetDevicePropertiesToBeRead());


			// The share per step: for example, 4 steps gives 25 each. One more share is added
			// after the loop, and progress is then set to 100 outright.
			double anteil = Convert.ToDouble(100) / Convert.ToDouble(executor.NumberOfSteps);

			while (executor.Step())
			{

				ProgressBarDialog.PerformStep(anteil);
			}
			ProgressBarDialog.PerformStep(anteil);
			ProgressBarDialog.SetCurrentProgress(100, "");
		}

		protected override void FinalizeAction()
		{
			Device.AdjustParameter();
			Device.TriggerParameterSetChanged();
			base.FinalizeAction();
			// After base finalization, the status is Synchron only when the action is not
			// problematic; otherwise it is Undefined.
			Device.EditStatus = Status.IsProblematic ? EditStatusEnum.Undefined : EditStatusEnum.Synchron;
			CheckConfigurationErrorOnDevice();
		}

	}
}
