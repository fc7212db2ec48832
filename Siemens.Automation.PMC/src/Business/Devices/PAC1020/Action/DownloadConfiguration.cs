/*
 * Writes the project's device properties to a PAC1020 device. It collects the properties to write,
 * logs them when advanced logging is on, and steps a write executor from the master while
 * advancing the progress bar. An unfinished result becomes the action status. Otherwise the bar is
 * completed and the device is marked synchronous.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020.Action
{
	public class DownloadConfiguration : PAC1020DeviceAction
	{
		public DownloadConfiguration(Device device, string actionText) : base(device, actionText)
		{
		}

		protected override bool Confirmation()
		{
			return StandardConfirmation();
		}

		public override void Execute()
		{
			List<Siemens.Automation.PMC.Business.Properties.IDeviceProperty> devicePropertiesToBeWritten = base.GetDevicePropertiesToBeWritten();
			if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
			{
                logger.Info(CreateDevicePropertyDump(devicePropertiesToBeWritten));
			}
			ICommandExecutor executor = Master.GetExecutor(RequestTypeEnum.Write, this, devicePropertiesToBeWritten.Cast<IAddress>().ToArray<IAddress>());
			// The full 100 percent is spread evenly over the executor's steps; for example, 4
			// steps give 25 per step.
			double progressBarIncrement = Convert.ToDouble(100) / Convert.ToDouble(executor.NumberOfSteps);
			while (executor.Step())
			{
				ProgressBarDialog.PerformStep(progressBarIncrement);
			}
			if (executor.IsResultGotNotFinishedValue())
			{
				base.Status.SetFromCallStateEnum(executor.Result.Value);
			}
			else
			{
				ProgressBarDialog.SetCurrentProgress(100.0, "");
				System.Threading.Thread.Sleep(500);
				base.Device.EditStatus = EditStatusEnum.Synchron;
			}
		}
	}
}
