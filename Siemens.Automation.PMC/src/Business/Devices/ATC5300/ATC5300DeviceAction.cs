/*
 * Checks that the connected device is the expected type and firmware before an action runs, then
 * reconciles its serial port settings with the project's parameter set. DeviceValidation uses
 * Report Slave ID to get the type and version bytes, which are cached in m_ReportSlaveId for the
 * version properties. It then reads the address, baud rate, bit settings and protocol registers
 * for the configured serial interface. If these do not match, it reads the other interface's
 * registers, and any match found there is recorded in the nested question object. That object
 * either blocks the action or, once the user accepts, writes the device's values into the
 * parameter set; dialogs go through DoInMainThread.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols.Modbus;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.ATC5300
{
  public class ATC5300DeviceAction: PacDeviceAction
  {
    protected const byte ATC5300DeviceCode = 97;  //Hex[61] = ASCII[a]

    /// <summary>
    /// Raw payload from the latest GetDeviceType call: byte 0 is the device type, and bytes 1 to 3
    /// feed the three version properties below. It is null until the first call.
    /// </summary>
    private byte[] m_ReportSlaveId;

    /// <summary>
    /// Returns 0 while no payload has been read; otherwise returns payload byte 1.
    /// </summary>
    protected byte SoftwareVersion
    {
      get
      {
        if (m_ReportSlaveId == null || m_ReportSlaveId.Length == 0)
        {
          return 0;
        }
        return m_ReportSlaveId[1];
      }
    }

    protected byte HardwareVersion
    {
      get
      {
        if (m_ReportSlaveId == null || m_ReportSlaveId.Length == 0)
        {
          return 0;
        }
        return m_ReportSlaveId[2];
      }
    }

    protected byte ParameterVersion
    {
      get
      {
        if (m_ReportSlaveId == null || m_ReportSlaveId.Length == 0)
        {
          return 0;
        }
        return m_ReportSlaveId[3];
      }
    }

    /// <summary>
    /// CheckConfiguration makes AskForConfigUpdate ask the user, instead of applying differences
    /// without a prompt.
    /// </summary>
    public ATC5300DeviceAction(Device device, string actionText) : base(device, actionText)
    {
      ValidateDevice = true;
      CheckConfiguration = true;
    }

    /// <summary>
    /// Returns true only when the action may proceed. The steps run in order: the type and firmware
    /// test (skipped when the user has suppressed the firmware warning), the serial setting check,
    /// refusal when differences are not allowed, and finally the update prompt.
    /// </summary>
    public override bool DeviceValidation()
    {
      var question = new ATC5300DeviceValidationQuestion(Device.Text, Text, Device);

      if (!KernelSettings.Default.DialogsToIgnore.Contains(DialogId.ATCFirmwareWarning))
      {
        byte deviceType;
        // When Report Slave ID does not finish, HandleTypeCheckFail tells apart a device that
        // cannot be reached from one that only cannot report its firmware.
        if (GetDeviceType(out deviceType) != CallStateEnum.Finished)
        {
          if (!HandleTypeCheckFail())
          {
            return false;
          }
        }
        else 
        {
          if (deviceType != ATC5300DeviceCode)
          {
            Status.SetError<DeviceChangedError>();
            return false;
          }

          // Only the exact pair software 7 with parameter 2 passes; any other combination stops
          // validation.
          if (SoftwareVersion != 7 || ParameterVersion != 2)
          {
            Status.SetError<UnknownFirmwareError>();               
            return false;
          }

          if (HardwareVersion != 0)
          {
            Status.SetError<WrongHardwareConfigurationError>();
            return false;
          }
        }
      }      
      // A failed register read is reported here; a mismatch alone does not fail, because it only
      // records differences in question.
      if (!CheckSerialPortSettings(question))
      {
        Status.SetError<ModbusExceptionError>();
        return false;
      }

      // When differences exist but are not permitted, the user sees them in a warning and the
      // action is cancelled with the parameter set unchanged.
      if (question.IsDifferent && !DeviceValidationDifferenceIsAllowed)
      {
        DoInMainThread(() =>
          FeedbackHandler.Show(question.GetDifferentDenialText(),
            question.GetDifferences(), PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning,
            PmcFeedbackBoxAcceptButton.OK));

        Status.IsCancelled = true;
        return false;
      }

      var askForConfigUpdate = true;
      // The delegate overwrites the flag. If the delegate has not run by the check below, the
      // initial true lets validation pass.
      DoInMainThread(() => { askForConfigUpdate = AskForConfigUpdate(question); });

      if (!askForConfigUpdate)
      {
        return false;
      }

      return true;
    }


    /// <summary>
    /// Returns false with null data when the address is null, Master is null, or the read leaves
    /// Status problematic. Status is set from every real read, so a caller that gets false finds
    /// the cause already in Status.
    /// </summary>
    public override bool ReceiveFromDevice(IAddress address, out ushort[] data)
    {
      if (address == null)
      {
        data = null;
        return false;
      }

      if (Master != null)
      {
        var response = Master.ReadInputRegisters(address);
        Status.SetFromCallStateEnum(response.CallState);
        if (!Status.IsProblematic)
        {
          data = response.Result; 
          return true;
        }
      }
      data = null;
      return false;
    }

    /// <summary>
    /// A successful read of the L1N voltage register proves the link works, so the user is only
    /// warned and validation goes on. The register data is discarded. The warning carries the same
    /// DialogId that DeviceValidation checks to skip the firmware test.
    /// </summary>
    private bool HandleTypeCheckFail()
    {
      ushort[] dummy;
      if (!ReceiveFromDevice(Device.ParameterSetChannels.Get<IAddress>("V_LN/Inst/Value/L1N_L1"), out dummy)) 
      {
        Status.SetError<NetworkBrokenError>();
        return false;
      }

      DoInMainThread(() =>
        FeedbackHandler.Show(string.Format(Resource.WarningMsgATCFirmwareCannotBeRead_CAT_MESSAGE, "ATC5300"),
          Resource.WarningMsgATCFirmwareCannotBeReadDetails_CAT_MESSAGE, PmcFeedbackBoxButton.OK,
          PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, DialogId.ATCFirmwareWarning));
      return true;
    }

    /// <summary>
    /// With no differences, this returns true and leaves the parameter set alone. When
    /// CheckConfiguration is off, the differences are applied as if the user had answered Yes; any
    /// answer other than Yes cancels the action.
    /// </summary>
    private bool AskForConfigUpdate(ATC5300DeviceValidationQuestion question)
    {
      if (question.IsDifferent)
      {
        DialogResult askForConfigUpdateResult;
        if (CheckConfiguration)
        {
          askForConfigUpdateResult = FeedbackHandler.Show(question.GetText(), question.GetDetailsText(),
            PmcFeedbackBoxButton.YesNoDetails, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
        }
        else
        {
          askForConfigUpdateResult = DialogResult.Yes;
        }
        if (askForConfigUpdateResult == DialogResult.Yes)
        {
          // Copies the device's values into the parameter set before AdjustParameter runs.
          question.ApplyChanges();
          Device.AdjustParameter();
        }
        else
        {
          Status.IsCancelled = true;
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Retries once, and only after a Timeout; other failure states are returned at once.
    /// deviceType is payload byte 0 on success and 0 otherwise.
    /// </summary>
    protected CallStateEnum GetDeviceType(out byte deviceType)
    {
      var response = Master.ReportSlaveID();

      if (response.CallState == CallStateEnum.Timeout)
      {
        response = Master.ReportSlaveID();
      }

      deviceType = response.CallState == CallStateEnum.Finished ? response.Result[0] : (byte)0;
      // The result is stored whatever the call state, so the version properties always reflect the
      // latest call.
      m_ReportSlaveId = response.Result;

      return response.CallState;
    }

    /// <summary>
    /// Also stores the detected interface in ComInterfaceEnum. Interface types other than RS485 and
    /// RS232 skip the check and pass. The values 6 and 1 are what gets recorded as DeviceInterface
    /// if the device answers with the configured values on the other interface.
    /// </summary>
    private bool CheckSerialPortSettings(ATC5300DeviceValidationQuestion question)
    {
      ComInterfaceEnum = Device.GetCommunicationType();

      if (ComInterfaceEnum == ComInterfaceEnum.SerialRS485)
      {
        if (!CheckSerialInterface("RS485", "RS232", 6, question))
          return false;
      }
      else if (ComInterfaceEnum == ComInterfaceEnum.SerialRS232)
      {
        if (!CheckSerialInterface("RS232", "RS485", 1, question))
          return false;
      }
      return true;
    }

    /// <summary>
    /// Returns false only when a register read fails. Only element 0 of each register array is
    /// compared, and the address is compared first. Example: configured RS485, but the RS485
    /// registers differ while the RS232 registers hold the RS485_ property values; then
    /// DeviceInterface 6 and the RS232_ values are recorded. When neither interface matches, true
    /// is returned and nothing is recorded.
    /// </summary>
    private bool CheckSerialInterface(string fromRS, string toRS, int deviceInterfaceValue, ATC5300DeviceValidationQuestion question)
    {
      ushort[] deviceAddress;
      ushort[] deviceBaudRate;
      ushort[] deviceBitSettings;
      ushort[] deviceProtocol;
      if (!ReadComValues(fromRS, out deviceAddress, out deviceBaudRate, out deviceBitSettings, out deviceProtocol))
      {
        return false;
      }

      if (deviceAddress[0] == Device.ParameterSetProperties.Get<IProperty>(fromRS + "_Address").Value.ToInt())
      {
        if (deviceBaudRate[0] == Device.ParameterSetProperties.Get<IProperty>(fromRS + "_BaudRate").Value.ToBaudRate().ToValue() &&
            deviceBitSettings[0] == Device.ParameterSetProperties.Get<IProperty>(fromRS + "_BitSettings").Value.ToInt() &&
            deviceProtocol[0] == Device.ParameterSetProperties.Get<IProperty>(fromRS + "_Protocol").Value.ToInt())
        {
          return true;
        }
      }

      if (!ReadComValues(toRS, out deviceAddress, out deviceBaudRate, out deviceBitSettings, out deviceProtocol))
      {
        return false;
      }

      if (deviceAddress[0] == Device.ParameterSetProperties.Get<IProperty>(fromRS + "_Address").Value.ToInt())
      {
        if (deviceBaudRate[0] == Device.ParameterSetProperties.Get<IProperty>(fromRS + "_BaudRate").Value.ToBaudRate().ToValue() &&
            deviceBitSettings[0] == Device.ParameterSetProperties.Get<IProperty>(fromRS + "_BitSettings").Value.ToInt() &&
            deviceProtocol[0] == Device.ParameterSetProperties.Get<IProperty>(fromRS + "_Protocol").Value.ToInt())
        {
          question.CheckValues(deviceInterfaceValue, deviceAddress[0], deviceBaudRate[0], deviceBitSettings[0], deviceProtocol[0], toRS);
        }
      }
      return true;
    }

    /// <summary>
    /// Reads the four registers in order and stops at the first failure, so the out arrays after a
    /// failed read stay null.
    /// </summary>
    private bool ReadComValues(string serialPre, out ushort[] deviceAddress, out ushort[] deviceBaudRate, out ushort[] deviceBitSettings, out ushort[] deviceProtocol)
    {
      deviceAddress = null;
      deviceBaudRate = null;
      deviceBitSettings = null;
      deviceProtocol = null;

      if (!ReceiveFromDevice(Device.ParameterSetProperties.Get<IAddress>(serialPre + "_Address"), out deviceAddress))
      {
        return false;
      }

      if (!ReceiveFromDevice(Device.ParameterSetProperties.Get<IAddress>(serialPre + "_BaudRate"), out deviceBaudRate))
      {
        return false;
      }

      if (!ReceiveFromDevice(Device.ParameterSetProperties.Get<IAddress>(serialPre + "_BitSettings"), out deviceBitSettings))
      {
        return false;
      }

      if (!ReceiveFromDevice(Device.ParameterSetProperties.Get<IAddress>(serialPre + "_Protocol"), out deviceProtocol))
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Exposes the device code without needing an instance.
    /// </summary>
    public static byte GetDeviceCode()
    {
      return ATC5300DeviceCode;
    }

    /// <summary>
    /// ApplyChanges writes whatever the last CheckValues call stored, so it only has meaning after
    /// CheckValues has run.
    /// </summary>
    private class ATC5300DeviceValidationQuestion : DeviceValidationQuestion
    {
      private readonly Device m_Device;
      private int m_DeviceInterface;
      private ushort m_DeviceAddress;
      private ushort m_DeviceBaudRate;
      private ushort m_DeviceBitSettings;
      private ushort m_DeviceProtocol;
      private string m_PreStr;

      internal ATC5300DeviceValidationQuestion(string deviceText, string deviceActionText, Device device)
        : base(deviceText, deviceActionText, device.ParameterSetProperties)
      {
        m_Device = device;
      }

      /// <summary>
      /// Keeps the values for ApplyChanges and passes each one, with its property name under
      /// preStr, to CheckDifference.
      /// </summary>
      internal void CheckValues(int deviceInterface, ushort address, ushort baudRate, ushort bitSettings, ushort protocol, string preStr)
      {
        m_DeviceInterface = deviceInterface;
        m_DeviceAddress = address;
        m_DeviceBaudRate = baudRate;
        m_DeviceBitSettings = bitSettings;
        m_DeviceProtocol = protocol;
        m_PreStr = preStr;
        CheckDifference(deviceInterface, "DeviceInterface");
        CheckDifference(address, preStr + "_Address");
        CheckDifference(baudRate, preStr + "_BaudRate");
        CheckDifference(bitSettings, preStr + "_BitSettings");
        CheckDifference(protocol, preStr + "_Protocol");
      }

      /// <summary>
      /// Writes raw values into the same five properties that CheckValues named.
      /// </summary>
      internal void ApplyChanges()
      {
        m_Device.ParameterSetProperties.Get<IProperty>("DeviceInterface").SetValueRaw(m_DeviceInterface);
        m_Device.ParameterSetProperties.Get<IProperty>(m_PreStr + "_Address").SetValueRaw(m_DeviceAddress);
        m_Device.ParameterSetProperties.Get<IProperty>(m_PreStr + "_BaudRate").SetValueRaw(m_DeviceBaudRate);
        m_Device.ParameterSetProperties.Get<IProperty>(m_PreStr + "_BitSettings").SetValueRaw(m_DeviceBitSettings);
        m_Device.ParameterSetProperties.Get<IProperty>(m_PreStr + "_Protocol").SetValueRaw(m_DeviceProtocol);
      }
    }
  }
}
