/*
 * Validates a Modbus meter and manages its passwords and commands, built on PacDeviceAction.
 * DeviceValidation is the main path. It presets a password found by SetPasswordProtected, checks
 * identification data against the identifier given to the constructor, and reads the expansion
 * modules and, optionally, the system layout. It then compares these online values with the
 * configured properties and asks the user on the UI thread whether to apply them. Each Modbus
 * master, whether TCP, serial or USB, is wrapped in ATC6x00ModbusMaster with the same register
 * address container, so custom calls cast Master to that type or its interface. Password changes
 * and protection toggles end with a save-and-reboot command, followed by a wait, a reconnect and a
 * ping.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.ATC6300;
using Siemens.Automation.PMC.Business.Devices.ATC6300.Modbus;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Serial;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.Utils;



namespace Siemens.Automation.PMC.Business.Devices
{
  #region Classes

  /// <summary>
  /// Container for device identifier parts.
  /// </summary>
  public class ATC6x00DeviceIdentifier
  {
    #region Fields

    /// <summary>
    /// Set once by the constructor. OrderID and ManufacturerID are compared with the device's
    /// identification data in ValidateIM0Data, ValidateFirmware and CheckRemotePassword, and
    /// DeviceName fills the firmware warning text.
    /// </summary>
    public readonly string DeviceName;
    public readonly string OrderID;
    public readonly string ManufacturerID;
    public readonly byte DeviceCode;

    #endregion


    #region Constructors

    public ATC6x00DeviceIdentifier(string deviceName, string orderId, string manufacturerId, byte deviceCode)
    {
      DeviceName = deviceName;
      OrderID = orderId;
      ManufacturerID = manufacturerId;
      DeviceCode = deviceCode;
    }

    #endregion
  }


  /// <summary>
  /// Container for device modbus register addresses.
  /// </summary>
  public struct ATC6x00RegisterAddressContainer
  {
    #region Properties

    /// <summary>
    /// Register addresses handed unchanged to every ATC6x00ModbusMaster that the Create*Master
    /// overrides build; because this is a struct, each holder keeps its own copy.
    /// </summary>
    public ushort Menu { get; set; }
    public ushort Submenu { get; set; }
    public ushort Parameter { get; set; }
    public ushort ParameterContent { get; set; }
    public ushort DeviceExpansionModule { get; set; }
    public ushort Password { get; set; }
    public ushort DeviceExpansionModule1 { get; set; }
    public ushort DeviceExpansionModule2 { get; set; }
    public ushort DeviceExpansionModule3 { get; set; }

    #endregion
  }

  #endregion



  /// <summary>
  /// Base class for ATC65x0 device actions.
  /// </summary>
  public abstract class ATC6x00DeviceAction : PacDeviceAction
  {
    #region Fields

    private readonly ATC6x00DeviceIdentifier m_Identifier;
    private readonly ATC6x00RegisterAddressContainer m_RegisterAddressContainer;

    /// <summary>
    /// Raw Report Slave ID reply stored by GetDeviceType, even when that call did not finish. Byte
    /// 0 is returned as the device type, and bytes 1 to 4 feed the version properties.
    /// </summary>
    protected byte[] m_ReportSlaveId;
    /// <summary>
    /// When true, DeviceValidation also compares the third expansion module with its configured
    /// property.
    /// </summary>
    protected bool m_IsCOM3Supported;
    /// <summary>
    /// When false, ReadSystemLayout skips the read and DeviceValidation skips the layout
    /// comparison.
    /// </summary>
    protected bool m_CheckLayout;
    /// <summary>
    /// Filled by GetDeviceExpansionModule from the first three reply bytes and compared with
    /// configured properties in DeviceValidation.
    /// </summary>
    protected byte m_DeviceExpansionModule1;
    protected byte m_DeviceExpansionModule2;
    protected byte m_DeviceExpansionModule3;
    /// <summary>
    /// Low byte of the SystemLayout register, or 0 when the read was problematic.
    /// </summary>
    protected byte m_Layout;

    #endregion



    #region Constructor

    protected ATC6x00DeviceAction(Device device, string text, ATC6x00DeviceIdentifier identifier, ATC6x00RegisterAddressContainer addressContainer)
      : base(device, text)
    {
      // With CheckConfiguration true, AskForConfigUpdate prompts before applying differences; with
      // it false, differences are applied without a dialog.
      ValidateDevice = true;
      CheckConfiguration = true;
      m_Identifier = identifier;
      m_RegisterAddressContainer = addressContainer;
    }

    #endregion



    #region Properties

    protected byte SoftwareVersion
    {
      get
      {
        // Returns 0 until GetDeviceType has stored a reply; otherwise byte 1 of it.
        return m_ReportSlaveId == null || m_ReportSlaveId.Length == 0 ? (byte)0 : m_ReportSlaveId[1];
      }
    }


    protected byte HardwareVersion
    {
      get
      {
        return m_ReportSlaveId == null || m_ReportSlaveId.Length == 0 ? (byte)0 : m_ReportSlaveId[2];
      }
    }


    protected byte ParameterVersion
    {
      get
      {
        return m_ReportSlaveId == null || m_ReportSlaveId.Length == 0 ? (byte)0 : m_ReportSlaveId[3];
      }
    }


    protected byte TypeOfDevice
    {
      get
      {
        // Unlike the version properties, this one checks the length, so a reply of four bytes or
        // fewer yields 0.
        return m_ReportSlaveId == null || m_ReportSlaveId.Length <= 4 ? (byte)0 : m_ReportSlaveId[4];
      }
    }

    public byte DeviceExpansionModule1
    {
      get
      {
        return m_DeviceExpansionModule1 == 0 ? (byte)0 : m_DeviceExpansionModule1;
      }
    }


    public byte DeviceExpansionModule2
    {
      get
      {
        return m_DeviceExpansionModule2 == 0 ? (byte)0 : m_DeviceExpansionModule2;
      }
    }


    public virtual byte DeviceExpansionModule3
    {
      get
      {
        return m_DeviceExpansionModule3 == 0 ? (byte)0 : m_DeviceExpansionModule3;
      }
    }

    #endregion



    #region Methods

    /// <summary>
    /// True when a holding-register read of the L1N_L1 channel succeeds; Status is left reflecting
    /// that read.
    /// </summary>
    public bool CommunicationPossible()
    {
      ushort[] data;
      IAddress address = Device.ParameterSetChannels.Get<IAddress>("V_LN/Inst/Value/L1N_L1");
      return ReceiveFromDevice(address, out data);
    }

    /// <summary>
    /// The old connection is closed before a new one is prepared and established.
    /// </summary>
    public void RenewCommunication()
    {
      CloseCommunication();
      PrepareCommunication();
      EstablishCommunication();
    }

    public bool SetDeviceToOffMode()
    {
      // to change the operation mode to OFF, the commandValue should be set into 0,
      // which means 'OperativeMode.OFF'
      const ushort commandValue = 0;
      var setToOffCommand = DeviceCommandFactory.CreateCommandTuple(Device, "OperativeModeChangeCmd", commandValue);

      return SendToDevice(setToOffCommand);
    }


    /// <summary>
    /// Tells a network failure apart from unreadable identification data by reading the L1N_L1
    /// channel. If that read fails, a network error is set and false is returned. If it succeeds,
    /// the earlier error is cleared and only a warning is shown, under the same dialog id that
    /// DeviceValidation checks against DialogsToIgnore.
    /// </summary>
    private bool HandleTypeCheckFail()
    {
      // get the response of the ATC65x0 device
      ushort[] receivedData;
      IAddress address = Device.ParameterSetChannels.Get<IAddress>("V_LN/Inst/Value/L1N_L1");

      if (!ReceiveFromDevice(address, out receivedData))
      {
        Status.SetError<DeviceActionError.NetworkBrokenError>();
        return false;
      }

      // remove the error as we are going to display a simple warning
      Status.Reset();
      DoInMainThread(() =>
      {
        FeedbackHandler.Show(
          string.Format(Resource.WarningMsgATCFirmwareCannotBeRead_CAT_MESSAGE, m_Identifier.DeviceName),
          Resource.WarningMsgATCFirmwareCannotBeReadDetails_CAT_MESSAGE,
          PmcFeedbackBoxButton.OK,
          PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, DialogId.ATCFirmwareWarning);
      });

      return true;
    }
    /// <summary>
    /// A failed identification read is not fatal if HandleTypeCheckFail finds the device still
    /// answering. A finished read with a different order ID is treated as a changed device.
    /// </summary>
    protected virtual bool ValidateFirmware()
    {
      IMData deviceIm0 = GetDeviceIM0Data();
      if (deviceIm0.CallState != CallStateEnum.Finished)
      {
        if(!HandleTypeCheckFail())
        {
          return false;
        }
      }
      else if (deviceIm0.OrderID != m_Identifier.OrderID)
      {
        Status.SetError<DeviceActionError.DeviceChangedError>();
        return false;
      }

      return true;
    }
    public override bool DeviceValidation()
    {
      // SetPasswordProtected returns true only after finding a password that makes the
      // identification read succeed; presetting that password on the master lets the reads below
      // pass.
      if (SetPasswordProtected())
      {
        ((IATC6x00CustomMaster)Master).PreSetDevicePassword(Device.Password);
      }

      // The firmware check is skipped once the firmware warning dialog id is in DialogsToIgnore.
      if (!KernelSettings.Default.DialogsToIgnore.Contains(DialogId.ATCFirmwareWarning))
      {
        if (!ValidateFirmware())
        {
          return false;
        }
      }

      // A mismatch here returns false without setting an error in Status.
      if (!ValidateIM0Data())
      {
        return false;
      }

      if (GetDeviceExpansionModule() != CallStateEnum.Finished)
      {
        Status.SetError<DeviceActionError.NetworkBrokenError>();
        return false;
      }

      if (ReadSystemLayout() != CallStateEnum.Finished)
      {
        Status.SetError<DeviceActionError.NetworkBrokenError>();
        return false;
      }

      // Each online value is passed together with the name of the configured property it is
      // checked against.
      var question = new DeviceValidationQuestion(Device.Text, Text, Device.ParameterSetProperties, null);
      question.CheckDifference(m_DeviceExpansionModule1, "DeviceExpansionModule1");
      question.CheckDifference(m_DeviceExpansionModule2, "DeviceExpansionModule2");

      if (m_IsCOM3Supported)
      {
        question.CheckDifference(m_DeviceExpansionModule3, "DeviceExpansionModule3");
      }

      if (m_CheckLayout)
      {
        question.CheckDifference(m_Layout, "SystemLayout");
      }

      // When differences exist but are not allowed, the user sees only a warning and the action is
      // cancelled.
      if (question.IsDifferent && !DeviceValidationDifferenceIsAllowed)
      {
        DoInMainThread(() =>
        {
          FeedbackHandler.Show(question.GetDifferentDenialText(), question.GetDifferences(), 
            PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
        });

        Status.IsCancelled = true;
        return false;
      }

      // The result is captured by the closure; it stays true if the callback never runs.
      bool configOk = true;
      DoInMainThread(() =>
      {
        configOk = AskForConfigUpdate(question);
      });

      return configOk;
    }


    /// <summary>
    /// No differences means there is nothing to confirm. A Yes answer, or CheckConfiguration being
    /// off, writes the online values into the configuration and calls AdjustParameter. Any other
    /// answer cancels the action.
    /// </summary>
    private bool AskForConfigUpdate(DeviceValidationQuestion question)
    {
      if (!question.IsDifferent)
      {
        return true;
      }

      DialogResult dlgResult;
      if (CheckConfiguration)
      {
        dlgResult = FeedbackHandler.Show(
          question.GetText(),
          question.GetDetailsText(),
          PmcFeedbackBoxButton.YesNoDetails,
          PmcFeedbackBoxIcon.Warning,
          PmcFeedbackBoxAcceptButton.OK);
      }
      else
      {
        dlgResult = DialogResult.Yes;
      }

      if (dlgResult == DialogResult.Yes)
      {
        question.ApplyOnlineDifferences();
        Device.AdjustParameter();
      }
      else
      {
        Status.IsCancelled = true;
        return false;
      }

      return true;
    }


    public CallStateEnum GetDeviceType(out byte deviceType)
    {
      if (Master == null)
      {
        deviceType = 0;
        return CallStateEnum.NetworkBroken;
      }

      // A Timeout gets exactly one retry; other failures are returned as they are.
      IModbusResponseWithData<byte[]> reportSlaveId = Master.ReportSlaveID();
      if (reportSlaveId.CallState == CallStateEnum.Timeout)
      {
        reportSlaveId = Master.ReportSlaveID();
      }

      // The device type is byte 0 of the reply, or 0 when the call did not finish. The whole reply
      // is kept for the version properties.
      deviceType = reportSlaveId.CallState == CallStateEnum.Finished ? reportSlaveId.Result[0] : (byte)0;
      m_ReportSlaveId = reportSlaveId.Result;
      return reportSlaveId.CallState;
    }


    public virtual CallStateEnum GetDeviceExpansionModule()
    {
      // A finished reply must hold at least three bytes. On any other call state, the previous
      // module values are kept.
      IModbusResponseWithData<byte[]> rsp = ((IATC6x00CustomMaster)Master).ReportDeviceExpansionModule();

      if (rsp.CallState == CallStateEnum.Finished)
      {
        m_DeviceExpansionModule1 = rsp.Result[0];
        m_DeviceExpansionModule2 = rsp.Result[1];
        m_DeviceExpansionModule3 = rsp.Result[2];
      }

      return rsp.CallState;
    }


    public override IMData GetDeviceIM0Data()
    {
      // Reads identification data using the IM0_DATA_ORIG property description.
      return GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0_DATA_ORIG"));
    }


    protected bool ValidateIM0Data()
    {
      IMData deviceIm0 = GetDeviceIM0Data();
      if (deviceIm0.IsNullObject)
      {
        return false;
      }

      // Order ID and manufacturer ID must both match; a null-object result gives false.
      return deviceIm0.OrderID == m_Identifier.OrderID &&
             deviceIm0.ManufacturerID == m_Identifier.ManufacturerID;
    }
    

    protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
    {
      // The TCP slave address comes from Device.Handle.Communication.ModbusAddress, while the
      // serial master uses the modbusAddress argument and the USB master uses address 1.
      return new ATC6x00ModbusMaster(new ModbusTcpMaster((byte)Device.Handle.Communication.ModbusAddress, transport), m_RegisterAddressContainer);
    }
    

    protected override ICommunicationMaster CreateSerialMaster(byte modbusAddress, IModbusTransport transport)
    {
      return new ATC6x00ModbusMaster(new ModbusSerialMaster(modbusAddress, transport), m_RegisterAddressContainer);
    }


    protected override Protocols.Modbus.ICommunicationMaster CreateUsbMaster(IModbusTransport transport)
    {
      return new ATC6x00ModbusMaster(new Siemens.Automation.PMC.Protocols.Modbus.Serial.ModbusSerialMaster(1, transport), m_RegisterAddressContainer);
    }
    
    public bool SendCommand(Tuple<IAddress, ActionCommand> commandToSend, bool withNoResponse = false)
    {
      // Reboot commands use withNoResponse. Any send failure is recorded as a Modbus exception
      // error, whatever its cause.
      bool isSendcessfully = withNoResponse ? SendToDeviceNoResponse(commandToSend) 
        : SendToDevice(commandToSend);

      if (!isSendcessfully)
        Status.SetError<DeviceActionError.ModbusExceptionError>();
      return isSendcessfully;
    }
    
    public override bool ReceiveFromDevice(IAddress address, out ushort[] data)
    {
      // A null address returns false without touching Status. Otherwise Status is set from the
      // read's call state, and data is filled only when that state is not problematic.
      if (address == null)
      {
        data = null;
        return false;
      }

      if (Master != null)
      {
        IModbusResponseWithData<ushort[]> response = Master.ReadHoldingRegisters(address);
        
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
    /// All four writes are issued in order, whatever the earlier results; the last one puts 1 in
    /// PasswordManagement. Only when all four finish is the device saved and rebooted, and
    /// PasswordProtected is set only if the reboot check also succeeds.
    /// </summary>
    protected bool EnableAccessProtection(ushort communicationPassword, ushort userLevelPassword = 1000, ushort advancedLevelPassword = 2000)
    {
      var setRemotePasswordThread = new ActionCommand(new ushort[] { communicationPassword });
      var enableRemotePasswordCommand = Master.WriteMultipleRegisters(Device.ParameterSetProperties.Get<IAddress>("RemotePasswordManagement"), setRemotePasswordThread);

      var setUserPasswordThread = new ActionCommand(new ushort[] { userLevelPassword });
      var setUserPasswordCommand = Master.WriteMultipleRegisters(Device.ParameterSetProperties.Get<IAddress>("UserLevelPassword"), setUserPasswordThread);

      var setAdvancedPasswordThread = new ActionCommand(new ushort[] { advancedLevelPassword });
      var setAdvancedPasswordCommand = Master.WriteMultipleRegisters(Device.ParameterSetProperties.Get<IAddress>("AdvancedLevelPassword"), setAdvancedPasswordThread);

      var enableAllPasswordThread = new ActionCommand(new ushort[] { 0x01 });
      var enablePasswordCommand = Master.WriteMultipleRegisters(Device.ParameterSetProperties.Get<IAddress>("PasswordManagement"), enableAllPasswordThread);

      if (enableRemotePasswordCommand.CallState == CallStateEnum.Finished &&
        setUserPasswordCommand.CallState == CallStateEnum.Finished &&
        setAdvancedPasswordCommand.CallState == CallStateEnum.Finished &&
        enablePasswordCommand.CallState == CallStateEnum.Finished &&
        SaveAndRebootDevice())
      {
        PasswordProtected = true;
        return true;
      }

      return false;
    }


    protected bool DisableAccessProtection()
    {
      var unprotectCommand = new ActionCommand(new ushort[] { 0x00 });
      // This write carries Device.Password converted by Convert.ToUInt16, so a non-numeric
      // password throws here rather than returning false.
      bool isReady = ((ATC6x00ModbusMaster)Master).WriteMultipleRegistersWithPassword(Device.ParameterSetProperties.Get<IAddress>("PasswordManagement"), unprotectCommand, Convert.ToUInt16(Device.Password)).CallState == CallStateEnum.Finished;

      if (isReady && SaveAndRebootDevice())
      {
        PasswordProtected = false;
        return true;
      }

      return false;
    }


    /// <summary>
    /// Makes the same three writes as EnableAccessProtection, but leaves PasswordManagement and
    /// PasswordProtected untouched.
    /// </summary>
    protected bool ChangePassword(ushort communicationPassword, ushort userLevelPassword = 1000, ushort advancedLevelPassword = 2000)
    {
      var setRemotePasswordThread = new ActionCommand(new ushort[] { communicationPassword });
      var enableRemotePasswordCommand = Master.WriteMultipleRegisters(Device.ParameterSetProperties.Get<IAddress>("RemotePasswordManagement"), setRemotePasswordThread);

      var setUserPasswordThread = new ActionCommand(new ushort[] { userLevelPassword });
      var setUserPasswordCommand = Master.WriteMultipleRegisters(Device.ParameterSetProperties.Get<IAddress>("UserLevelPassword"), setUserPasswordThread);

      var setAdvancedPasswordThread = new ActionCommand(new ushort[] { advancedLevelPassword });
      var setAdvancedPasswordCommand = Master.WriteMultipleRegisters(Device.ParameterSetProperties.Get<IAddress>("AdvancedLevelPassword"), setAdvancedPasswordThread);

      if (enableRemotePasswordCommand.CallState == CallStateEnum.Finished &&
        setUserPasswordCommand.CallState == CallStateEnum.Finished &&
        setAdvancedPasswordCommand.CallState == CallStateEnum.Finished &&
        SaveAndRebootDevice())
      {
        return true;
      }

      return false;
    }

    public override bool CheckPasswordRequirement()
    {
      if (SetPasswordProtected())
      {
        ((IATC6x00CustomMaster)Master).PreSetDevicePassword(Device.Password);
      }

      var response = Master.ReadHoldingRegisters(Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordManagement"));
      Status.SetFromCallStateEnum(response.CallState);
      if (Status.IsProblematic)
      {
        return false;
      }

      // Exactly one register word is expected; any other length counts as corrupted data.
      if (response.Result.Length != 1)
      {
        Status.SetError<DeviceActionError.CorruptedDataReceivedError>();
        return false;
      }

      // Any nonzero register value means protected; for example, 1 gives true and 0 gives false.
      PasswordProtected = Convert.ToBoolean(response.Result[0]);
      return true;
    }


    public bool SetPasswordProtected()
    {
      IMData im0Data = GetDeviceIM0Data();

      // Workaround only for wrong result of first data using at push connect process
      if (im0Data.CallState == CallStateEnum.Timeout)
      {
        im0Data = GetDeviceIM0Data();
      }

      // Only a Modbus exception on the identification read starts the password search; a finished
      // read or any other failure returns false. Candidates are tried in order: Device.Password,
      // each general password, the password paired with the stored order and serial numbers, then
      // one entered by the user. The first candidate that passes CheckRemotePassword is stored in
      // Device.Password.
      if (im0Data.CallState == CallStateEnum.ModbusException)
      {
        // Try property password first (could be got from a backup)
        if (CheckRemotePassword(Device.Password))
        {
          return true;
        }

        // Try to validate with all known passwords
        var validator = new Business.PasswordHandling.PasswordProtectionHandler(this, true);
        foreach (var pair in validator.GetAllGeneralPasswords())
        {
          if (CheckRemotePassword(pair.Password))
          {
            Device.Password = pair.Password;
            return true;
          }
        }

        // Try most possible (paired) password
        string orderCode = Device.PropertiesAccess.GetString("IM0_DATA_ORIG_OrderNumber", "");
        string serialNumber = Device.PropertiesAccess.GetString("IM0_DATA_ORIG_SerialNumber", "");
        string pairPassword = validator.GetPassword(orderCode, serialNumber);
        if (CheckRemotePassword(pairPassword))
        {
          Device.Password = pairPassword;
          return true;
        }

        // Otherwise ask the user
        var dlg = new PasswordDialog(this, PasswordDialog.State.Default);
        // Any answer other than Yes cancels the action. A wrong entered password returns false
        // without cancelling and without asking again.
        if (dlg.ShowDialog() != DialogResult.Yes)
        {
          Status.IsCancelled = true;
          return false;
        }

        if (CheckRemotePassword(dlg.Password))
        {
          validator.SetPassword(dlg.Password, dlg.SavePassword, dlg.ReusePassword);
          Device.Password = dlg.Password;
          return true;
        }
      }

      return false;
    }


    internal bool CheckRemotePassword(string password)
    {
      int numericPassword;
      // Only a four-character string that parses as an integer is preset on the master. It is
      // accepted if the identification read then finishes with the expected order ID.
      if (StringExtensions.IsNotNullOrEmpty(password) && password.Length == 4 && int.TryParse(password, out numericPassword))
      {
        ((ATC6x00ModbusMaster)Master).PreSetDevicePassword(password);

        IMData im0Data = GetDeviceIM0Data();
        if (im0Data.CallState == CallStateEnum.Finished && im0Data.OrderID == m_Identifier.OrderID)
        {
          PasswordProtected = true;
          return true;
        }
      }

      return false;
    }


    private CallStateEnum ReadSystemLayout()
    {
      if (!m_CheckLayout)
      {
        return CallStateEnum.Finished;
      }

      IDeviceProperty property = Device.ParameterSetProperties.Get<IDeviceProperty>("SystemLayout");
      var response = Master.ReadHoldingRegisters(property);

      Status.SetFromCallStateEnum(response.CallState);
      
      // The register word is cast to byte, keeping its low 8 bits; for example, 0x0102 becomes 2.
      m_Layout = Status.IsProblematic ? (byte)0 : (byte)response.Result[0];
      return response.CallState;
    }

    /// <summary>
    /// Like the two getters below, this returns the register's first word, or 0 when the read is
    /// problematic. Because 0 also signals failure, check Status to tell the two cases apart.
    /// </summary>
    public ushort GetRemotePassword()
    {
      var response = Master.ReadHoldingRegisters(Device.ParameterSetProperties.Get<IDeviceProperty>("RemotePasswordManagement"));
      Status.SetFromCallStateEnum(response.CallState);
      return Status.IsProblematic ? (ushort)0 : response.Result[0];
    }

    public ushort GetUserPassword()
    {
      var response = Master.ReadHoldingRegisters(Device.ParameterSetProperties.Get<IDeviceProperty>("UserLevelPassword"));
      Status.SetFromCallStateEnum(response.CallState);
      return Status.IsProblematic ? (ushort)0 : response.Result[0];
    }

    public ushort GetAdvancedPassword()
    {
      var response = Master.ReadHoldingRegisters(Device.ParameterSetProperties.Get<IDeviceProperty>("AdvancedLevelPassword"));
      Status.SetFromCallStateEnum(response.CallState);
      return Status.IsProblematic ? (ushort)0 : response.Result[0];
    }

    /// <summary>
    /// Inputs must be four digit characters. "0000" parses to 0 and is rejected, so valid passwords
    /// run from 0001 to 9999. A leading minus sign, such as "-123", fails TryParse and is
    /// rejected.
    /// </summary>
    public override PasswordValidationResult PasswordValidation(string enteredPassword, int count = 0, int sum = 0)
    {
      //Password can only consists of numbers with length 4
      ushort tempResult;
      if (enteredPassword.IsNullOrEmpty() || (enteredPassword.Length != 4 || !ushort.TryParse(enteredPassword, out tempResult)))
      {
        return PasswordValidationResult.Invalid;
      }

      // This cannot throw because TryParse already succeeded; for example, "0042" gives 42, which
      // is valid.
      ushort newPassword = Convert.ToUInt16(enteredPassword);
      if (newPassword > 0 && newPassword < 10000)
        return PasswordValidationResult.Valid;

      return PasswordValidationResult.Invalid;
    }


    /// <summary>
    /// Waits latency milliseconds, 10000 by default, before pinging. Each ping closes the
    /// connection, waits 2 seconds, reconnects without confirmation and re-presets the password if
    /// the device was protected. It succeeds when ReportSlaveID finishes.
    /// </summary>
    public bool CheckPasswordAndPingAfterReboot(int latency = 10000, int startProgress = 90)
    {
      Thread.Sleep(latency);
      return PingWithFunction(() =>
      {
        CloseCommunication();
        Thread.Sleep(2000);
        DisableConfirmation = true;
        StartCommunication();
        if (PasswordProtected && SetPasswordProtected())
        {
          ((IATC6x00CustomMaster)Master).PreSetDevicePassword(Device.Password);
        }
        byte devType;
        return GetDeviceType(out devType) == CallStateEnum.Finished;
      }, startProgress);
    }

    /// <summary>
    /// Goes through SendCommand, so a failure sets the Modbus exception error.
    /// </summary>
    protected bool SendCommandMenuCmd(ushort value)
    {
      var takeoverParameter = DeviceCommandFactory.CreateCommandTuple(Device, "CommandMenuCmd", value);
      return SendCommand(takeoverParameter);
    }

    protected bool SaveParametersToEeprom()
    {
      var sendParameterValueCommand = DeviceCommandFactory.CreateCommandTuple(Device, "SaveToEEPROMCmd", (ushort)0x01);
      return SendCommand(sendParameterValueCommand);
    }

    /// <summary>
    /// Sends 5 under SaveAndRebootCmd; RebootDevice below sends 4 under RebootCmd and always waits
    /// for the reboot.
    /// </summary>
    public bool SaveAndRebootDevice(bool waitForReboot = true)
    {
      return SendCommandAndWaitForReboot("SaveAndRebootCmd", (ushort)0x05, waitForReboot);
    }

    protected bool RebootDevice()
    {
      return SendCommandAndWaitForReboot("RebootCmd", (ushort)0x04, true);
    }

    private bool SendCommandAndWaitForReboot(string deviceCommandName, ushort commandData, bool waitForReboot)
    {
      var rebootCommand = DeviceCommandFactory.CreateCommandTuple(Device, deviceCommandName, commandData);
      // Sent without waiting for a reply. When waitForReboot is false, the result reflects only
      // the send.
      if (!SendCommand(rebootCommand, true))
      {
        return false;
      }

      return !waitForReboot || CheckPasswordAndPingAfterReboot();
    }

    protected bool SetOperativeMode(OperativeModeType operativeMode)
    {
      // The enum is cast to byte first, so only its low 8 bits reach the device.
      var command = DeviceCommandFactory.CreateCommandTuple(Device, "OperativeModeChangeCmd", (ushort)(byte)operativeMode);
      return SendCommand(command);
    }

    /// <summary>
    /// Shows a confirmation dialog for actions which changes the ATC65x0 device
    /// operation mode.
    /// </summary>
    protected bool OperativeModeChangeConfirmation()
    { 
      // Starts as Cancel, so a callback that never runs counts as a refusal and cancels the
      // action.
      DialogResult dlgResult = DialogResult.Cancel;
      DoInMainThread(() =>
      {
        dlgResult = FeedbackHandler.Show(
          string.Format(Resource.ActATC6300Download_CAT_MESSAGE, Text),
          string.Empty,
          PmcFeedbackBoxButton.YesNo,
          PmcFeedbackBoxIcon.Question,
          PmcFeedbackBoxAcceptButton.OK);
      });

      if (dlgResult != DialogResult.Yes)
        Status.IsCancelled = true;

      return dlgResult == DialogResult.Yes;
    }
    #endregion
  }

}
