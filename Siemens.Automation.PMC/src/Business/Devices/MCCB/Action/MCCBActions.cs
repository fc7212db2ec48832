/*
 * Defines the MCCB-specific device actions: clearing the last trip message, zeroing energy
 * counters, deleting the load profile, assigning a new Modbus address, pinging the breaker and
 * copying the stored address into the parameter set. Each action derives from MCCBDeviceAction,
 * which supplies the send/receive helpers, Status and ProgressBarDialog. Most actions reach the
 * breaker through its gateway parent and take the unit address from ExternalIdentifier on a UDC
 * gateway, otherwise from ModbusAddress. ChangeConnection checks the new address on a serial line
 * and reads order and serial number before it writes anything, and changes the framework address
 * only after the write succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices.BDS.FlexibleAccess;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using System.Windows.Forms;
using System.Threading;
using Siemens.Automation.PMC.Protocols.Modbus;
using Address = Siemens.Automation.PMC.Protocols.Address;

namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
	#region LastTripMessage
	//*****************************************************

	[UsedImplicitly]
	public class LastTripMessage : MCCBDeviceAction
	{
		public LastTripMessage(Device device, string actionText) : base(device, actionText)
		{}

		protected override bool Confirmation()
		{
			return StandardConfirmation();
		}

		public override void Execute()
		{
            // Without a gateway parent nothing is sent and the action ends with
            // WrongHardwareConfigurationError.
            IProjectItemHandle gateway = Device.Handle.GetGatewayParent();
			if (gateway != null)
			{
				ProgressBarDialog.SetCurrentProgress(40);
				// The factory returns one target address and two commands, and Execute sends them
				// in order: Item2 first, then Item3 after the pause.
				Tuple<IAddress, ActionCommand, ActionCommand> command = DeviceCommandFactory.CreateResetLastTripMessage(Device.Handle.IsUDCGateway ? (ushort)Device.Handle.Communication.ExternalIdentifier : (ushort)Device.Handle.Communication.ModbusAddress, gateway.TypeId);
				ProgressBarDialog.SetCurrentProgress(60);
				SendToDevice(command.Item1, command.Item2);
				
				// PMCPF-8823
				Thread.Sleep(3000);

				ProgressBarDialog.SetCurrentProgress(80);
				SendToDevice(command.Item1, command.Item3);
				ProgressBarDialog.SetCurrentProgress(100);
			}
			else
			{
				Status.SetError<WrongHardwareConfigurationError>();
			}
		}
	}
	#endregion

	#region Reset Energy Counters Action
	//****************************************************
	public class ResetEnergyCounters : MCCBDeviceAction
	{
		private SetCountersForm m_DailyWorkCounters;

		public ResetEnergyCounters(Device device, string actionText) : base(device, actionText)
		{}

		public override void Execute()
		{
			// MCCB doesn't have reset counter => create the form with the master energy counter
			List<IChannel> masterEnergyCounter = Device.GetResetableCounterList(true);
			// Only the master energy counter list is passed in, so the form holds just that
			// counter.
			m_DailyWorkCounters = new SetCountersForm(masterEnergyCounter, false);
			m_DailyWorkCounters.ResetAllCounters(); // Reset all shows 0 on the screen but does not set the value to the device
			m_DailyWorkCounters.SetAllActive(true); // Only active counters will be sent to the device

			// SetCounters gets a form in which every counter shows zero and is marked active, so
			// every counter in the list is written as zero.
			SetCounters(m_DailyWorkCounters);
		}
	}
	//****************************************************
	#endregion

	#region ResetLoadProfile
	//*****************************************************
	public class ResetLoadProfile : MCCBDeviceAction
	{
		public ResetLoadProfile(Device device, string actionText) : base(device, actionText)
		{}

		#region Overrides of DeviceAction

		/// <summary>
		/// Any answer other than Yes, including closing the box, marks the action cancelled and
		/// returns false, so Execute does not run.
		/// </summary>
		protected override bool Confirmation()
		{
			// PMCPF-8018: Ask the user to enter yes or no
			if (FeedbackHandler.Show(Siemens.Automation.PMC.Properties.Resource.LoadProfile_DeleteDataInDeviceConfirmationQuestion_CAT_MESSAGE,
				Siemens.Automation.PMC.Properties.Resource.LoadProfile_DeleteDataInDeviceConfirmationDetail_CAT_MESSAGE, PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Warning) != DialogResult.Yes)
			{
				Status.IsCancelled = true;
				return false;
			}
			// END PMCPF-8018
			return true;
		}

		public override void Execute()
		{
			// An MCCBDevice uses its gateway parent's TypeId to build the command; any other
			// device uses its own TypeId.
			TypeId gateway = Device is MCCBDevice ? Device.Handle.GetGatewayParent().TypeId : Device.Handle.TypeId;
			ProgressBarDialog.PerformStep(0);
			// The unit address is chosen as in LastTripMessage: ExternalIdentifier on a UDC
			// gateway, ModbusAddress otherwise.
			Tuple<IAddress, ActionCommand> command = DeviceCommandFactory.CreateDeleteLoadProfile(Device.Handle.IsUDCGateway ? (ushort)Device.Handle.Communication.ExternalIdentifier : (ushort)Device.Handle.Communication.ModbusAddress, gateway);
			ProgressBarDialog.PerformStep(50);
			SendToDevice(command.Item1, command.Item2);
		}
		#endregion
	}
	//******************************************************
	#endregion

	#region ChangeConnection
	//*****************************************************
	/// <summary>
	/// This method sets the following connection data of a device:
	/// - ModbusAddress
	/// </summary>
	[UsedImplicitly]
	public class ChangeConnection : MCCBDeviceAction, IConnectionProperties
	{
		public ChangeConnection(Device device, string actionText) : base(device, actionText)
		{}

		/// <summary>
		/// Inherited interface
		/// </summary>
        public Func<PropertyGridProperties> ConnectionProperties { get; set; }

		protected override bool Confirmation()
		{
			// Byte.Parse throws if the grid value is not a whole number from 0 to 255, so such
			// input never reaches the device.
			byte address = Byte.Parse(ConnectionProperties().First(x => x.Name == "__ModbusAddress").Value.ToString());
			// Only address 126 gets its own Yes/No warning; every other address goes through
			// StandardConfirmation.
			if (address == 126)
			{
				// Starting from Cancel means the result counts as a refusal unless the dialog
				// returns Yes.
				DialogResult dlgResult = DialogResult.Cancel;

				DoInMainThread(() =>
				{
					dlgResult = FeedbackHandler.Show(string.Format(Siemens.Automation.PMC.Properties.Resource.WarningMsgSetToDefaultBreakerAddress_CAT_MESSAGE, Text), "", PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Warning);
				});

				if (dlgResult != DialogResult.Yes)
				{
					Status.IsCancelled = true;
				}
				return (dlgResult == DialogResult.Yes);

			}
			return StandardConfirmation();
		}

		/// <summary>
		/// Overridden from AbstractAction
		/// </summary>
		public override void Execute()
		{
			// The address is parsed again here because Confirmation keeps no state between the two
			// calls.
			byte modbusAddress = Byte.Parse(ConnectionProperties().First(x => x.Name == "__ModbusAddress").Value.ToString());

			// On a serial line an address that already answers stops the action before any write.
			if (!CheckAddressOnSerialLine(modbusAddress))
			{
				return;
			}
			#region get the OrderNumber and SerialNumber

			// get the OrderNumber and SerialNumber as a string
			var imCompound = Device.ParameterSetProperties.Get<ICompound>("COM_ACC_IM0_DATA");

			ushort[] response;
			// The IM0 compound is read once, and both the order number and the serial number are
			// cut from this one response.
			ReceiveFromDevice(imCompound, out response);

			if (Status.IsProblematic)
			{
				return;
			}

			ICompoundElement element = Device.ParameterSetProperties.Get<ICompoundElement>("COM_ACC_IM0_DATA_OrderNumber");
			// The words are split into bytes, and the element's ByteOffset and ByteCount select
			// its slice. For example, offset 2 and count 20 take bytes 2 to 21.
			byte[] subResponse = TransportValueConverter.TransportValueToCrumbs(response).Skip(element.ByteOffset).Take(element.ByteCount).ToArray();
			string orderNumber = TransportValueConverter.CrumbsToText(subResponse);
			element = Device.ParameterSetProperties.Get<ICompoundElement>("COM_ACC_IM0_DATA_SerialNumber");
			subResponse = TransportValueConverter.TransportValueToCrumbs(response).Skip(element.ByteOffset).Take(element.ByteCount).ToArray();
			string serialNumber = TransportValueConverter.CrumbsToText(subResponse);
			#endregion

			// get the current slaveAddress in order to restore it after function execution
			BDSFlexibleAccessMaster flexibleMaster = Master as BDSFlexibleAccessMaster;
			// -1 is only a placeholder for when the master is not a BDSFlexibleAccessMaster; it is
			// never written back in that case.
			int slaveAddress = flexibleMaster != null ? flexibleMaster.SlaveAddress : -1;

			// Set slave address of the master to 0
			if (flexibleMaster != null)
			{
				flexibleMaster.SlaveAddress = 0;
			}

			// The finally block restores the saved slave address even if the assignment throws.
			try
			{
				// The command goes to the gateway's own Modbus address. The breaker is picked out
				// by its order and serial number, not by its current address.
				RunActionWithTemporaryAddress((byte)Device.Handle.GetGatewayParent().Communication.ModbusAddress, () =>
				{
					byte unitAddress = modbusAddress;

					ProgressBarDialog.SetCurrentProgress(50);
					// "Write address"
					var command = DeviceCommandFactory.CreateAssignUnitAddress(
						Device.Handle.GetGatewayParent().GetBody<BDSDevice>(),
						orderNumber,
						serialNumber,
						unitAddress);
					SendToDevice(command.Item1, command.Item2);
					ProgressBarDialog.SetCurrentProgress(100);
				});
			}
			finally
			{
				// Restore slave Adress;
				if (flexibleMaster != null)
				{
					flexibleMaster.SlaveAddress = slaveAddress;
				}
			}

			// write the address into the framework
			if (!Status.IsProblematic)
			{
				// The framework keeps the old address when the write failed, so stored and device
				// addresses stay the same.
				Device.Handle.Communication.ModbusAddress = modbusAddress;
			}
		}

		private bool CheckAddressOnSerialLine(byte modbusAddress)
		{
			// Network interfaces skip the probe and always return true.
			if (Device.Handle.GetGatewayParent().Communication.DeviceInterface == (byte)eMCCBDeviceInterface.SerialCOM)
			{
				// The probe reads the ETU_STATE registers at the proposed address and records the
				// call state in Status.
				RunActionWithTemporaryAddress(modbusAddress, () =>
				{
					// PMCPF-8287 Connection Settins - Change physical address in Modbus Configuration
					DeviceProperty channel_Settings = (DeviceProperty)MCCBDevice.ParameterSet.DictionaryChannels["ETU_STATE"];
					var address = new Address(channel_Settings.RegisterAddress, channel_Settings.RegisterCount);
					// END PMCPF-8287
					IModbusResponseWithData<ushort[]> result = Master.ReadHoldingRegisters(address);
					Status.SetFromCallStateEnum(result.CallState);
				});
				// Any outcome other than a timeout or InitiatedError means some device answered at
				// that address. The action is then cancelled, an error box is shown and false is
				// returned.
				if (!Status.Error.Is<TimeoutError>() && !Status.Error.Is<InitiatedError>())
				{
					Status.IsCancelled = true;
					DoInMainThread(() =>
					{
						FeedbackHandler.Show(Siemens.Automation.PMC.Properties.Resource.BreakerAddressInUse, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error);
					});
					return false;
				}
			}
			return true;
		}
	}
	//****************************************************
	#endregion // ChangeConnection


	#region Ping
	//*****************************************************
	public class Ping : MCCBDeviceAction
	{
		public Ping(Device device, string actionText) : base(device, actionText)
		{}

		public override void Execute()
		{
			// If we are in update mode we can skip this step
			if (IsUpdateMode())
			{
				// We are done
				return;
			}
			// PMCPF-8287 Connection Settins - Ping all configurations of TD-Main
			// PMCPF-9791 Connection Settins - Ping all configurations of TD-400
			// PMCPF-9850 Connection Settins - Ping to Modbus RTU address
			if (Device.Handle.Communication.DeviceInterface == (byte)eMCCBDeviceInterface.Network && (Device.Handle.Communication.PCInterface == "OverTD" || Device.Handle.Communication.PCInterface == "OverTD400"))
			{
				//----> TD
				if (!ExecuteGatewayCommand("ActivateETU", this, x =>
				{
					x.CheckConfiguration = false;
				}))
				{
					Status.IsCancelled = true;
				}
				if (Device.Handle.Communication.PCInterface == "OverTD400")
				{
					// Only the OverTD400 route pauses three seconds after activation and before
					// the read.
					Thread.Sleep(3000);
				}
			}
			// END PMCPF-9850
			// END PMCPF-9791
			// END PMCPF-8287

			ushort[] response;

			// PMCPF-8287
			IAddress address = Device.ParameterSetChannels.Get<IAddress>("ETU_STATE");
			// END PMCPF-8287

			// The correct response to test the connection is 2 words instead of 1word
			if (!ReceiveFromDevice(address, out response) || response.Length != 2 || (response[0] == 0xFFFF && response[1] == 0xFFFF))
			{
				Status.SetError<DeviceChangedError>();
			}
		}
	}
	//****************************************************
	#endregion


	public class ReadConnectionSettings : MCCBDeviceAction, IConnectionProperties
	{
		public ReadConnectionSettings(Device device, string actionText) : base(device, actionText)
		{}

		/// <summary>
		/// Inherited interface
		/// </summary>
        public Func<PropertyGridProperties> ConnectionProperties { get; set; }

		/// <summary>
		/// Overridden from AbstractAction
		/// </summary>
		public override void Execute()
		{
			// The stored communication address is copied into the ModbusAddress property with
			// SetValueRaw; nothing is read from the device.
			Device.ParameterSetProperties.Get<IProperty>("ModbusAddress").SetValueRaw(Device.Handle.Communication.ModbusAddress);
		}
	}
}
