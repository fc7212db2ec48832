/*
 * Base action for PAC3200T devices, built on the PAC action and using the PAC4200 Modbus master
 * and request processor. DeviceValidation checks the device type, firmware and variant, order and
 * serial number, configuration differences and a possible configuration update. IsInternalNetwork
 * compares the configured IP with the IP read from the device, or defers to a gateway parent.
 * Password handling reads the protection flag, waits out a penalty countdown, and then tests a
 * password by writing it to the device.
 */
using System;
using System.Net;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Parameter;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Utils;


namespace Siemens.Automation.PMC.Business.Devices.PAC3200T
{
	public class PAC3200TDeviceAction : PacDeviceAction
	{
		/// <summary>
		/// Adds four communication setup steps to the count kept by the base action.
		/// </summary>
		public PAC3200TDeviceAction(Device device, string text)
			: base(device, text)
		{
			// connect new device / domain setup step
			CommunicationSetupSteps += 4;
		}

		public override bool DeviceValidation()
		{
			const string deviceTypeString = "PAC3200T";

			ProgressBarDialog.PerformStep(1);

			// check device type
			IMData deviceIm0Data;
			if (!CheckDeviceType(deviceTypeString, out deviceIm0Data))
				return false;

			ProgressBarDialog.PerformStep(1);

			DeviceValidationQuestion question = new DeviceValidationQuestion(Device.Text, Text, Device.ParameterSetProperties);

			// A false result from the firmware and variant check ends validation as successful,
			// skipping the order, difference and configuration checks below.
			if (!CheckFirmwareAndVariant(question, deviceIm0Data))
				return true;

			if (!VerifyAction(deviceIm0Data.OrderID, deviceIm0Data.SerialNumber))
			{
				Status.IsCancelled = true;
				return false;
			}

			// Differences are shown on the main thread and cancel the action unless
			// DeviceValidationDifferenceIsAllowed is set.
			if (question.IsDifferent && !DeviceValidationDifferenceIsAllowed)
			{
				DoInMainThread(() => FeedbackHandler.Show(question.GetDifferentDenialText(), question.GetDifferences(), PmcFeedbackBoxButton.OK,
							 PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK));

				Status.IsCancelled = true;
				return false;
			}

			// Check if config must be updated
			bool askForConfigUpdate = true;
			// Runs on the main thread; a false answer ends validation with false without marking
			// the action cancelled here.
			DoInMainThread(() => askForConfigUpdate = AskForConfigUpdate(question, null, deviceIm0Data));

			if (!askForConfigUpdate)
				return false;

			return true;
		}

		public override bool IsInternalNetwork()
		{
			if (Device.GetCommunicationType() == ComInterfaceEnum.Ethernet)
			{
				// Is there a complementary entry on target device? Use modbus rather than STEP-7
				IResult readResult = null;
				// Reads the IPAddress property from the device with device validation turned off.
				Device.CmdDeviceAction((Command)Device.GetParameterSet().DictionaryCommands["ReadSingleDeviceProperty"], x =>
				{
					((IReadSingleDeviceProperty) x).DeviceProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("IPAddress");
					readResult = ((IReadSingleDeviceProperty) x).Result;
					x.ValidateDevice = false;
				});

				if (!Device.CmdDeviceActionSucceed)
					return false;

				// The device counts as internal only when the configured host address equals the
				// address decoded from the bytes read; a failed read counts as not internal.
				if (!Device.Handle.Communication.Tcp.HostAddress.GetIpAddress().Equals(new IPAddress(Properties.TypeConverters.TransportValueConverter.TransportValueToCrumbs(readResult.Content))))
				{
					return false;
				}

				return true;


			}
			else if (Device.Handle.GatewayParentId != default(ObjectId))
			{
				// A non-Ethernet device behind a gateway defers to the gateway's standard action;
				// one without a gateway counts as internal.
				DeviceAction deviceAction = ((Device)Device.Handle.GetGatewayParent().GetBody()).GetStandardDeviceAction();

				return deviceAction.IsInternalNetwork();
			}

			return true;
		}

		public override PasswordValidationResult PasswordValidation(string enteredPassword, int count = 0, int sum = 0)
		{

			// The rejected-password error is set first and cleared only when the device accepts
			// the password. Every other return leaves this error in place unless the
			// write-protection error replaces it.
			Status.SetError<DeviceActionError.PasswordRejectedError>();

			int passwordValue;
			// Only exactly four characters that parse as a non-negative integer are accepted, e.g. "0042".
			if (enteredPassword.IsNullOrEmpty() || (enteredPassword.Length != 4 || !Int32.TryParse(enteredPassword, out passwordValue) || passwordValue < 0))
				return PasswordValidationResult.Invalid;


			// Wait downcount 
			var result = WaitForPasswordDowncountReady(count, sum);

			// Any other countdown result goes on to the write.
			switch (result)
			{
				case PasswordPenaltyHandler.PasswordDowncountResult.Cancelled:
					return PasswordValidationResult.Cancelled;
				case PasswordPenaltyHandler.PasswordDowncountResult.CommunicationError:
					return PasswordValidationResult.CommunicationError;
			}

			var sendBuffer = new ushort[] { 0, Convert.ToUInt16(enteredPassword) }; // first element is 0
			ushort unitId = sendBuffer[1]; // for PAC there is no custom unit id defined. Send here password as query id

			// Writes register 65295 and uses the password as the unit id as well. For example,
			// "0042" sends {0, 42} with unit id 42. Only a Finished call state counts as a valid
			// password.
			IModbusResponse response = (Master as IPAC4200CustomMaster).WriteMultipleRegistersWithPassword(65295, sendBuffer, unitId);
			if (response.CallState == CallStateEnum.Finished)
			{
				((PAC4200ModbusRequestProcessor) ModbusRequestProcessor).CurrentPassword = Convert.ToUInt16(enteredPassword);
				Status.Reset(); // password is right so we reset error entry
				// Write password to requets processor
				return PasswordValidationResult.Valid;
			}
			// alarm the firmware is write protected 
			if (response.CallState == CallStateEnum.ModbusException && response.ExceptionCode == ModbusExceptionEnum.DeviceIsWriteProtected)
			{
				Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
			}
			return PasswordValidationResult.Invalid;
		}


		public override bool CheckPasswordRequirement()
		{
			IModbusResponseWithData<ushort[]> readResult = Master.ReadHoldingRegisters(Device.ParameterSetProperties.Get<IAddress>("PasswordProtection"));

			Status.SetFromCallStateEnum(readResult.CallState);
			if (Status.IsProblematic)
				return false;


			// Exactly two registers are expected; a nonzero second register means password
			// protection is on.
			if (readResult.Result.Length != 2)
			{
				Status.SetError<DeviceActionError.CorruptedDataReceivedError>();
				return false;
			}

			PasswordProtected = Convert.ToBoolean(readResult.Result[1]);

			return true;
		}

		protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
		{
			return new PAC4200ModbusTcpMaster(modbusAddress, transport);
		}

		protected override ModbusRequestProcessor CreateModbusRequestProcessor(Siemens.Automation.PMC.Protocols.Modbus.ICommunicationMaster master)
		{
			return new PAC4200ModbusRequestProcessor(master);
		}

		private PasswordPenaltyHandler.PasswordDowncountResult WaitForPasswordDowncountReady(int count, int sum)
		{
			// A new penalty handler is created on address 65289 for each call.
			return new PasswordPenaltyHandler(65289, this).WaitForPasswordDowncountReady(count, sum);
		}

	}
}
