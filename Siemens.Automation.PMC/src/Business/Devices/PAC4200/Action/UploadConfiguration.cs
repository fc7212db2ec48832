/*
 * Reads a PAC4200's full parameter set from the device into the project. Prepare records the host
 * address the device is reached at, and Execute runs the read through the master's command
 * executor with progress. FinalizeAction rebuilds the interface settings of PROFINET slots 1 and 2
 * from that address and applies the RS485 protocol. It then marks the project copy as in sync
 * unless the action had problems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
	public class UploadConfiguration : PAC4200DeviceAction
	{
		private string m_OriginalIPAddress = "";

		private readonly IDeviceActionStrategyFactory m_DeviceActionStrategyFactory = new DeviceActionStrategyFactory();

		public UploadConfiguration(Device device, string actionText)
			: base(device, actionText)
		{
		}

		public override bool Prepare()
		{
			// Taken before base.Prepare and the read, so FinalizeAction still has the address the
			// device was reached at.
			m_OriginalIPAddress = base.Device.GetEthernetInterface().HostAddress.ToString();
			return base.Prepare();
		}

		protected override bool VerifyAction(string orderNumber, string serialNumber)
		{
			return !UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber).Do();
		}

		public override void Execute()
		{
			if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
			{
				logger.Info((object)CreateDevicePropertyDump(GetDevicePropertiesToBeRead()));
			}
			ICommandExecutor commandExecutor = base.Master.GetExecutor(Protocols.Parameter.RequestTypeEnum.Read, this, GetDevicePropertiesToBeRead());
			// Each executor step advances 100 / NumberOfSteps percent, e.g. 25 for 4 steps; one
			// more step and an explicit 100 close the bar whatever the step count.
			double stepSize = Convert.ToDouble(100) / Convert.ToDouble(commandExecutor.NumberOfSteps);
			while (commandExecutor.Step())
			{
				ProgressBarDialog.PerformStep(stepSize);
			}
			ProgressBarDialog.PerformStep(stepSize);
			ProgressBarDialog.SetCurrentProgress(100.0, "");
			m_DeviceActionStrategyFactory.CreateTcpCommunicationParametersSetter(base.Device).Set(base.Device);
			// Status is taken from the executor only when it reports a result; otherwise it stays
			// as it was.
			if (commandExecutor.Result.HasValue)
			{
				base.Status.SetFromCallStateEnum(commandExecutor.Result.Value);
			}
		}

		protected override void FinalizeAction()
		{
			// SlotInfos is read from the device only if it is not loaded yet, since the slot-based
			// settings below need it.
			if (SlotInfos == null)
			{
				SlotInfos = GetSlotOccupancy();
			}
			SetDeviceInterfaceFromProfinet(m_OriginalIPAddress, "Slot1_PROFINET", "Slot1_PluggedModule");
			SetDeviceInterfaceFromProfinet(m_OriginalIPAddress, "Slot2_PROFINET", "Slot2_PluggedModule");
			SetRS485Protocol();
			base.Device.AdjustParameter();
			base.Device.TriggerParameterSetChanged();
			base.FinalizeAction();
			// Set after base.FinalizeAction: Synchron when the upload had no problems, otherwise
			// Undefined.
			base.Device.EditStatus = (base.Status.IsProblematic ? EditStatusEnum.Undefined : EditStatusEnum.Synchron);
		}

		/// <summary>
		/// Applies the protocol of each slot whose module type passes IsFiltering. Slot keys other
		/// than 1 and 2 are ignored, and when both slots qualify, the one enumerated last wins.
		/// </summary>
		private void SetRS485Protocol()
		{
			foreach (KeyValuePair<int, PacDeviceAction.SlotInfo> item in SlotInfos.Where((KeyValuePair<int, PacDeviceAction.SlotInfo> slotInfo) => slotInfo.Value.ModuleType.IsFiltering()))
			{
				switch (item.Key)
				{
				case 1:
					base.Device.Handle.Communication.Rs485.Protocol = base.Device.ParameterSetProperties.Get<Business.Properties.IProperty>("Slot1_PacRS485_Protocol").Value.ToSerialProtocol();
					break;
				case 2:
					base.Device.Handle.Communication.Rs485.Protocol = base.Device.ParameterSetProperties.Get<Business.Properties.IProperty>("Slot2_PacRS485_Protocol").Value.ToSerialProtocol();
					break;
				}
			}
		}
	}
}
