/*
 * Runs DSP800 device actions over Modbus with the PAC4200 master and request processor.
 * DeviceValidation reads the device type and identification data into m_ImData, which the later
 * variant, firmware, order-number and configuration checks use, so it must run before them.
 * IsInternalNetwork reads the device's IP address through the ReadSingleDeviceProperty command,
 * and the password methods read the protection flag and test a password with a protected register
 * write. Update-mode checks go through a firmware updater, either the one built in the constructor
 * or a fresh one at a temporary address.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices.DSP800.Action;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Parameter;
using Siemens.Automation.PMC.Utils;
using Converter = Siemens.Automation.PMC.Business.Properties.TypeConverters.TransportValueConverter;

namespace Siemens.Automation.PMC.Business.Devices.DSP800
{
   public class DSP800DeviceAction : PacDeviceAction
   {
      public IMData ImData { get { return m_ImData; } }
      /// <summary>
      /// Starts as IMData.NullData and is replaced only by GetDeviceType during DeviceValidation.
      /// </summary>
      protected IMData m_ImData = IMData.NullData;

      public DSP800DeviceAction(Device device, string actionText)
         : base(device, actionText)
      {
         m_Updater = new UpdateSnGDeviceFirmwareZip((SystemFileDeviceIds.DSP800), this, new DSPGlobalSate(), new DSPFirmwareUpdateState(), new DSPFwVersion(this));
         ValidateDevice = true;
         CheckConfiguration = true;
         CommunicationSetupSteps = 3;
      }

      #region overrides

      public override bool DeviceValidation()
      {
         var question = new DeviceValidationQuestion(Device.Text, Text, Device.ParameterSetProperties);
         string deviceType;
         var result = GetDeviceType(out deviceType, out m_ImData);
         if (result != CallStateEnum.Finished)
         {
            // The type read failed, so the device is probed for update mode to set that error
            // first; the status is then taken from the call state.
            if (IsUpdateMode())
            {
               Status.SetError<DeviceActionError.DeviceIsInUpdateModeError>();
            }
            Status.SetFromCallStateEnum(result);
            return false;
         }

         // The type string read from the device must be one of those listed for this class's
         // TypeId; otherwise the project entry no longer matches the connected device.
         if (!TypeId.FromType(Device.GetType()).GetDeviceTypes().Contains(deviceType))
         {
            Status.SetError<DeviceActionError.DeviceChangedError>();
            return false;
         }
         if (!CheckDeviceTypeParameters(question))
         {
            return false;
         }

         if (!RecoverFromUpdateMode())
         {
            Status.SetError<DeviceActionError.DeviceIsInUpdateModeError>();
            return false;
         }

         ProgressBarDialog.PerformStep(1);
         if (!VerifyAction(m_ImData.OrderID, m_ImData.SerialNumber))
         {
            Status.IsCancelled = true;
            return false;
         }

         // When this action does not allow differences, any difference found while checking the
         // device is shown as a warning and the action is cancelled.
         if (question.IsDifferent && !DeviceValidationDifferenceIsAllowed)
         {
            DoInMainThread(() =>
            {
               FeedbackHandler.Show(question.GetDifferentDenialText(),
                  question.GetDifferences(),
                  PmcFeedbackBoxButton.OK,
                  PmcFeedbackBoxIcon.Warning,
                  PmcFeedbackBoxAcceptButton.OK);
            });
            Status.IsCancelled = true;
            return false;
         }

         var acceptDeviceState = true;
         // The dialog runs through DoInMainThread; acceptDeviceState stays true unless
         // AskForConfigUpdate sets it to false.
         DoInMainThread(() => { acceptDeviceState = AskForConfigUpdate(question, null, m_ImData); });
         if (!acceptDeviceState)
         {
            return false;
         }

         return true;
      }

      public override bool IsInternalNetwork()
      {
         // Workaround, because the standard implementation relies on IPConfig on the DSP800 side

         if (Device.GetCommunicationType() == ComInterfaceEnum.Ethernet)
         {
            // Interface Logic is not the same as for PAC4200. DSP is not gateway-value relying. DSP uses IP address to choose the interface.

            // check available only for Ethernet filled Devices
            IResult readResult = null;

            // The callback sets up the command's action before it runs: it picks the IPAddress
            // property, keeps a reference to the action's Result object, whose Content is filled
            // when the read executes, and turns off device validation for this nested read.
            Device.CmdDeviceAction((Command)Device.GetParameterSet().DictionaryCommands["ReadSingleDeviceProperty"],
               x =>
               {
                  var readDeviceAction = (IReadSingleDeviceProperty)x;
                  readDeviceAction.DeviceProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("IPAddress");
                  readResult = readDeviceAction.Result;
                  x.ValidateDevice = false;
               });
            
            if (!Device.CmdDeviceActionSucceed)
            {
               return false;
            }

            var currentAddress = Device.Handle.Communication.Tcp.HostAddress.GetIpAddress();
            // The registers that were read are turned into bytes for the IPAddress; the network
            // counts as internal when it matches the configured host address.
            var deviceAddress = new System.Net.IPAddress(Converter.TransportValueToCrumbs(readResult.Content));
            return currentAddress.Equals(deviceAddress);
         }
         else
         {
            // 1. "unplugged" devices generally always return true
            // 2. if Gateway exists, compare the device with the gateway
            return Device.Handle.GatewayParentId == default(ObjectId) || ((Device)Device.Handle.GetGatewayParent().GetBody()).GetStandardDeviceAction().IsInternalNetwork();
         }
      }

      public override bool CheckPasswordRequirement()
      {
         IDeviceProperty deviceProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection");

         var response = Master.ReadHoldingRegisters(deviceProperty);
         Status.SetFromCallStateEnum(response.CallState);
         if (Status.IsProblematic)
         {
            return false;
         }

         // The flag is expected in two registers, and only the second one decides: for example [0,
         // 1] sets PasswordProtected to true and [0, 0] to false.
         if (response.Result.Length != 2)
         {
            Status.SetError<DeviceActionError.CorruptedDataReceivedError>();
            return false;
         }
         PasswordProtected = Convert.ToBoolean(response.Result[1]);
         return true;
      }

      public override PasswordValidationResult PasswordValidation(String enteredPassword, int count = 0, int sum = 0)
      {
         int i;
         // The password must be exactly four characters that parse as a non-negative integer.
         if (enteredPassword.IsNullOrEmpty() || (enteredPassword.Length != 4 || !int.TryParse(enteredPassword, out i) || i < 0))
         {
            Status.SetError<DeviceActionError.PasswordRejectedError>();
            return PasswordValidationResult.Invalid;
         }

         // Four digits always fit a ushort (max 9999); a negative value like "-123" was rejected
         // above.
         var genericPassword = Convert.ToUInt16(enteredPassword);

         // The factory returns an address and a command; the command is written to that address
         // together with the password, and a Finished call state is taken as acceptance.
         var address_command = DeviceCommandFactory.CreatePasswordTest(this, genericPassword);
         var commandResult = ((IPAC4200CustomMaster)Master).WriteMultipleRegistersWithPassword(address_command.Item1.RegisterAddress, address_command.Item2.ToUShorts(), genericPassword);

         // On success the password is kept in the request processor; this cast matches the type
         // built by CreateModbusRequestProcessor.
         if (commandResult.CallState == CallStateEnum.Finished)
         {
            ((PAC4200ModbusRequestProcessor)ModbusRequestProcessor).CurrentPassword = genericPassword;
            return PasswordValidationResult.Valid;
         }

         Status.SetError<DeviceActionError.PasswordRejectedError>();
         return PasswordValidationResult.Invalid;
      }

      protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
      {
         return new PAC4200.Modbus.PAC4200ModbusTcpMaster(modbusAddress, transport);
      }

      protected override ModbusRequestProcessor CreateModbusRequestProcessor(ICommunicationMaster master)
      {
         return new PAC4200.Modbus.PAC4200ModbusRequestProcessor(master);
      }

      #endregion

      #region helper methods

      protected virtual bool CheckDeviceTypeParameters(DeviceValidationQuestion question)
      {
         // The variant check runs before the firmware check, and the first failure stops; both get
         // the question and m_ImData.
         if (!question.CheckVariant(this, m_ImData))
         {
            return false;
         }

         if (!question.CheckFirmware(this, m_ImData))
         {
            return false;
         }
         return true;
      }

      protected virtual bool RecoverFromUpdateMode()
      {
         // This base version does not try to leave update mode; it succeeds only when the updater
         // reports that the device is not in update mode.
         return !m_Updater.IsUpdateMode();
      }

      protected bool IsUpdateMode()
      {
         bool returnValue = false;
         // The probe uses the temporary address 0xff and a separate updater; its answer leaves the
         // callback through the captured returnValue.
         RunActionWithTemporaryAddress(0xff,
            () =>
            {
               var updater = new UpdateSnGDeviceFirmwareZip((SystemFileDeviceIds.DSP800), this, new DSPGlobalSate(), new DSPFirmwareUpdateState(), new DSPFwVersion(this));
               returnValue = updater.IsUpdateMode();
            });
         return returnValue;

      }
      #endregion
      /// <summary>
      /// Built once in the constructor for DSP800 firmware; RecoverFromUpdateMode asks it whether
      /// the device is in update mode.
      /// </summary>
      private readonly UpdateSnGDeviceFirmwareZip m_Updater;
   }
}
