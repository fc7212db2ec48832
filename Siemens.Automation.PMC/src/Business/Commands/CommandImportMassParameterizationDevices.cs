/*
 * Imports devices from a mass-parameterization CSV file into the project. After the user agrees to
 * overwrite, the file is parsed into a collection of devices. Each device is looked up by name, or
 * created under the insert-under device when it is missing, and its communication and device
 * parameters are then written from the file. With the gateway option, the insert-under device also
 * becomes each device's gateway. Outcomes are reported as trace messages posted to the
 * synchronization context captured when the command was built, and a progress token moves forward
 * as devices are handled.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using log4net;
using Siemens.Automation.PMC.Business.CsvExportImport;
using Siemens.Automation.PMC.Business.CsvExportImport.CsvImport;
using Siemens.Automation.PMC.Business.MassParameterization.Data;
using Siemens.Automation.PMC.Business.MassParameterization.ExportImport;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using Resource = Siemens.Automation.PMC.Properties.Resource;

namespace Siemens.Automation.PMC.Business.Commands
{
  public class CommandImportMassParameterizationDevices : CreatorCommandBase
  {
    protected static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Captured on the thread that constructs the command. Every trace message is posted back to
    /// this context, because ProcessCollection runs as the progress token's callback rather than
    /// directly in Do.
    /// </summary>
    private readonly SynchronizationContext m_Context = SynchronizationContext.Current;


    private readonly Project m_Project;
    private readonly String m_FileName;
    private readonly IProjectItemHandle m_InsertUnderDevice;
    /// <summary>
    /// When true, each imported device gets the insert-under device as its gateway, and its
    /// communication parameters are written a second time afterwards.
    /// </summary>
    private readonly Boolean m_SetGatewayParent;


    public CommandImportMassParameterizationDevices(String fileName, IProjectItemHandle insertUnderDeviceName, Project project, Boolean setGatewayParent = false)
    {
      m_SetGatewayParent = setGatewayParent;
      m_InsertUnderDevice = insertUnderDeviceName;
      m_FileName = fileName;
      m_Project = project;
    }


    protected override CommandResult Do()
    {
      // Answering No cancels before the file is touched. Any other answer goes on with the import.
      var overwriteQuestionResult = FeedbackHandler.Show(
        Resource.ImportMassParameterizationDevices_OverwriteQuestion_CAT_MESSAGE,
        "", PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question,
        PmcFeedbackBoxAcceptButton.Yes, DialogId.MassParameterizationImport, null);

      if (overwriteQuestionResult == System.Windows.Forms.DialogResult.No)
      {
        return CommandResult.Canceled;
      }

      // A file that cannot be opened returns Error without any parsing.
      if (!CsvStreamReader.CanBeOpened(m_FileName))
      {
        return CommandResult.Error;
      }

      // The parsed collection carries the devices and the culture that is later used to interpret
      // their values.
      MassParameterizationFileParserStrategy_V10 strategy = MassParameterizationFileParserStrategyFactory.Create(CsvTableImporter.Create(m_FileName, new CsvReaderFactory()));
      MassParameterCollection collection = strategy.Parse();

      // A file with no devices changes nothing and starts no progress.
      if (collection.DeviceCount == 0)
      {
        return CommandResult.SuccessNoChange;
      }

      // The token is sized to DeviceCount steps, and each handled device advances it by one. For
      // example, a file with 3 devices gives 3 steps.
      IFeedbackProgressToken feedbackProgressToken = FeedbackHandler.CreateProgress(Resource.MassParameterImportAction, true);
      feedbackProgressToken.Start(collection.DeviceCount, 0, () =>
      {
        var feedback = ProcessCollection(collection,
          () => feedbackProgressToken.Progress(1));
      });

      return CommandResult.Success;
    }


    /// <summary>
    /// Devices that already exist by name are reused, and the rest are created, so existing devices
    /// have their parameters overwritten from the file. Only devices that were found or
    /// successfully created are collected into Handles, which replaces any earlier value. Other
    /// devices are skipped without an error result.
    /// </summary>
    protected CommandResult ProcessCollection(MassParameterCollection collection, System.Action progressAction = null)
    {
      var handles = new List<IProjectItemHandle>();

      foreach (MassParameterDevice massParameterDevice in collection)
      {
        // The || short-circuits, so CreateDevice runs only when the name is not already in the
        // project index. It then reassigns foundDevice.
        if (GetDevice(massParameterDevice, out var foundDevice) ||
            CreateDevice(progressAction, massParameterDevice, out foundDevice))
        {
          SetParameters(massParameterDevice, collection.Culture);
          handles.Add(foundDevice);

          // CreateDevice advances the token itself when a created item does not end up in the
          // index, so such devices still count as a step. A device with an empty TypeId advances
          // nothing.
          progressAction?.Invoke();
        }
      }

      Handles = handles.ToArray();

      return CommandResult.Success;
    }


    /// <summary>
    /// A device counts as existing when the index lookup by name returns a handle whose TypeId is
    /// not Empty. Otherwise foundDevice still holds that lookup result.
    /// </summary>
    private Boolean GetDevice(MassParameterDevice massParameterDevice, out IProjectItemHandle foundDevice)
    {
      foundDevice = m_Project.Index.Items.Get(massParameterDevice.DeviceName);
      return foundDevice.TypeId != TypeId.Empty;
    }


    /// <summary>
    /// Returns true only when a new item was created and can be found in the index under the file's
    /// device name. SetParameters relies on this, because it looks the device up by name again.
    /// </summary>
    private Boolean CreateDevice(System.Action progressAction, MassParameterDevice massParameterDevice, out IProjectItemHandle foundDevice)
    {
      foundDevice = CreateNewDevice(massParameterDevice);
      if (foundDevice == null)
      {
        return false;
      }

      if (foundDevice.TypeId == TypeId.Empty || !m_Project.Index.Items.Contains(massParameterDevice.DeviceName))
      {
        progressAction?.Invoke();
        return false;
      }

      return true;
    }


    /// <summary>
    /// Runs the gateway command directly and returns true when it did not report Success. That way
    /// its result feeds the error flag in the same way as the other setters.
    /// </summary>
    private bool SetGatewayParent(IProjectItemHandle foundDevice)
    {
      ICommand commandSetGatewayDevice = new CommandSetGatewayDevice(m_InsertUnderDevice, foundDevice, false, true);
      var commandSetGatewayDeviceResult = commandSetGatewayDevice.Do();
      return commandSetGatewayDeviceResult != CommandResult.Success;
    }


    /// <summary>
    /// A device with an empty TypeId yields null, and no item is created for it.
    /// </summary>
    private IProjectItemHandle CreateNewDevice(MassParameterDevice massParameterDevice)
    {
      if (massParameterDevice.TypeId == TypeId.Empty)
      {
        return null;
      }

      return m_Project.ObjectHandler.CreateProjectItem(massParameterDevice.TypeId, InsertPosition.AsChild, m_InsertUnderDevice, massParameterDevice.DeviceName);
    }


    /// <summary>
    /// Writes the communication parameters, the device parameters and, if enabled, the gateway, and
    /// combines their failures into one flag. Each step is written as "step || hasError" so the
    /// step still runs after an earlier failure; with the operands reversed, the short-circuit
    /// would skip it. One summary trace message per device reports either success or errors, and
    /// IsAdjusted is cleared in both cases.
    /// </summary>
    private void SetParameters(MassParameterDevice massParameterDevice, System.Globalization.CultureInfo cultureInfo)
    {
      // The handle is fetched again by name. ProcessCollection only calls this after GetDevice or
      // CreateDevice has confirmed that the name is in the index.
      IProjectItemHandle handle = m_Project.Index.Items[massParameterDevice.DeviceName];
      MassParameterToPropertyMapper mapper = new MassParameterToPropertyMapper(handle.GetRawBody<Devices.Device>());
      MassParameterInterpreter interpreter = new MassParameterInterpreter(mapper, cultureInfo, handle.TypeId);

      Boolean hasError = SetCommunicationParameters(handle, massParameterDevice.CommunicationParameters);
      hasError = SetDeviceParameters(massParameterDevice, interpreter, mapper, handle) || hasError;

      if (m_SetGatewayParent)
      {
        hasError = SetGatewayParent(handle) || hasError;

        //The CommandSetGateway invokes a SetCommunicationParameters do so we want to overwrite only the set commun params because of the pending flag
        hasError = SetCommunicationParameters(handle, massParameterDevice.CommunicationParameters) || hasError;
      }

      if (hasError)
      {
        SendTraceMessage(() => String.Format(Resource.MassParameterImportDeviceImportedWithErrors_CAT_MESSAGE, handle.Name),
          handle, TraceMessageType.Error);
      }
      else
      {
        SendTraceMessage(() => String.Format(Resource.MassParameterImportDeviceImportedSuccessfully_CAT_MESSAGE, handle.Name),
          handle, TraceMessageType.Information);
      }

      handle.IsAdjusted = false;
    }


    /// <summary>
    /// Each parameter is interpreted with the file's culture and written through the mapper. A
    /// value that cannot be interpreted, or any exception while setting it, is traced as an error,
    /// and the loop moves on to the next parameter, so one bad value does not stop the others.
    /// </summary>
    private Boolean SetDeviceParameters(MassParameterDevice massParameterDevice, MassParameterInterpreter interpreter, MassParameterToPropertyMapper mapper, IProjectItemHandle handle)
    {
      Boolean hasError = false;
      foreach (var parameter in massParameterDevice)
      {
        try
        {
          if (!interpreter.TryToPropertyValue(parameter, out var value))
          {
            hasError = true;
            SendTraceMessage(() => String.Format(Resource.MassParameterImportErrorInterpretingValue_CAT_MESSAGE,
                                   parameter.Value, mapper.FindPropertyNameByStorageId(parameter.StorageId)), handle,
              TraceMessageType.Error);
            continue;
          }

          mapper.FindPropertyByStorageId(parameter.StorageId)
            .SetValueRaw(value);

        }
        catch (Exception)
        {
          hasError = true;
          SendTraceMessage(() => String.Format(Resource.MassParameterImportErrorSettingValue_CAT_MESSAGE,
                                 parameter.Value, mapper.FindPropertyNameByStorageId(parameter.StorageId)),
            handle, TraceMessageType.Error);
        }
      }

      return hasError;
    }


    /// <summary>
    /// Copies the file's communication settings onto the handle. PCInterface and the MAC address
    /// keep their current values when the file gives null. The numeric, address, baud rate and
    /// bit-format fields keep their current values when parsing fails; each such failure is traced
    /// and reported through the returned flag. The RS485 protocol, host address and TCP protocol
    /// are assigned straight from their conversion results, without that check.
    /// </summary>
    private Boolean SetCommunicationParameters(IProjectItemHandle handle, MassParameterCommunicationParameters communicationParameters)
    {
      handle.Communication.PCInterface = communicationParameters.PCInterface ?? handle.Communication.PCInterface;

      bool hasError = SetAsInt(Resource.CommunicationParameterDeviceInterface,
        communicationParameters.DeviceInterface, handle,
        i => handle.Communication.DeviceInterface = i);

      hasError = SetAsInt(Resource.CommunicationParameterModbusAddress,
                   communicationParameters.ModbusAddress, handle,
                   i => handle.Communication.ModbusAddress = i)
                 || hasError;
      hasError = SetAsInt(Resource.CommunicationParameterProfibusAddress,
                   communicationParameters.ProfibusAddress, handle,
                   i => handle.Communication.Profibus.Address = i)
                 || hasError;


      hasError = ParseBaudRate(handle, communicationParameters) || hasError;
      hasError = ParseBitSettingFormat(handle, communicationParameters) || hasError;

      handle.Communication.Rs485.Protocol = SerialProtocolTypeExtensions.FromDisplayName(communicationParameters.Rs485Protocol);
      handle.Communication.Tcp.HostAddress = HostAddress.FromStorageString(communicationParameters.TcpHostAddress);

      // The TCP port is parsed as a ushort, so "70000" or "-1" fails and is reported, while "502"
      // is stored.
      hasError = SetAsUshort(Resource.CommunicationParameterTcpPort,
                   communicationParameters.TcpPort, handle,
                   i => handle.Communication.Tcp.Port = i)
                 || hasError;
      hasError = SetAsInt(Resource.CommunicationParameterTcpGatewayPort,
                   communicationParameters.TcpGatewayPort, handle,
                   i => handle.Communication.Tcp.GatewayPort = i)
                 || hasError;

      hasError = SetAsIpAddress(Resource.CommunicationParameterTcpGateway,
                   communicationParameters.TcpGateway, handle,
                   address => handle.Communication.Tcp.Gateway = address)
                 || hasError;
      hasError = SetAsIpAddress(Resource.CommunicationParameterTcpSubnetMask,
                   communicationParameters.TcpSubnetMask, handle,
                   address => handle.Communication.Tcp.SubnetMask = address)
                 || hasError;

      handle.Communication.Tcp.MacAddress = communicationParameters.TcpMacAddress ?? handle.Communication.Tcp.MacAddress;
      handle.Communication.Tcp.Protocol = Devices.EthernetProtocolExtensions.FromDisplayString(communicationParameters.TcpProtocol);

      return hasError;
    }


    /// <summary>
    /// Returns true on failure, like the other setters. A bit-format string that is not recognised
    /// is traced, and the current format stays in place.
    /// </summary>
    private Boolean ParseBitSettingFormat(IProjectItemHandle handle, MassParameterCommunicationParameters communicationParameters)
    {
      if (Format.TryFromDisplayString(communicationParameters.Rs485Bits, out var bits))
      {
        handle.Communication.Rs485.Format = bits;
      }
      else
      {
        SendCommunicationErrorTraceMessage("Rs485 Bitsettings", handle);
        return true;
      }

      return false;
    }


    /// <summary>
    /// Same contract for the baud rate: true means the display string was not recognised, and the
    /// old rate stays.
    /// </summary>
    private Boolean ParseBaudRate(IProjectItemHandle handle, MassParameterCommunicationParameters communicationParameters)
    {
      if (BaudRate.TryFromDisplayString(communicationParameters.Rs485BaudRate, out var baudrate))
      {
        handle.Communication.Rs485.BaudRate = baudrate;
      }
      else
      {
        SendCommunicationErrorTraceMessage("Baudrate", handle);
        return true;
      }

      return false;
    }

    /// <summary>
    /// Accepts any text that IPAddress.TryParse accepts, including IPv6 notation. Null or empty
    /// text fails and is reported.
    /// </summary>
    private Boolean SetAsIpAddress(String communicationParameterName, String value, IProjectItemHandle handle, Action<System.Net.IPAddress> setterAction)
    {
      if (System.Net.IPAddress.TryParse(value, out var ipAddress))
      {
        setterAction(ipAddress);
      }
      else
      {
        SendCommunicationErrorTraceMessage(communicationParameterName, handle);
        return true;
      }

      return false;
    }


    /// <summary>
    /// An empty cell ("") fails int.TryParse, so a missing value is reported as an error rather
    /// than skipped, and the setter is not called.
    /// </summary>
    private Boolean SetAsInt(String communicationParameterName, String value, IProjectItemHandle handle, Action<int> setterAction)
    {
      if (int.TryParse(value, out var intNumber))
      {
        setterAction(intNumber);
      }
      else
      {
        SendCommunicationErrorTraceMessage(communicationParameterName, handle);
        return true;
      }

      return false;
    }


    private Boolean SetAsUshort(String communicationParameterName, String value, IProjectItemHandle handle, Action<ushort> setterAction)
    {
      if (ushort.TryParse(value, out var intNumber))
      {
        setterAction(intNumber);
      }
      else
      {
        SendCommunicationErrorTraceMessage(communicationParameterName, handle);
        return true;
      }

      return false;
    }


    /// <summary>
    /// The message text is built only when messageCreator is invoked, and the trace call is posted
    /// to the captured context instead of running on the calling thread. Derived classes can
    /// override this to change how messages are delivered.
    /// </summary>
    protected virtual void SendTraceMessage(Func<String> messageCreator, IProjectItemHandle handle, TraceMessageType traceMessageType)
    {
      //This context is the syncContext of the GUI thread which caused this transformation
      m_Context.Post(() => FeedbackHandler.Trace(messageCreator, handle, () => traceMessageType));
    }

    /// <summary>
    /// Builds one error message that names both the device and the communication parameter that
    /// failed.
    /// </summary>
    protected virtual void SendCommunicationErrorTraceMessage(String parameterName, IProjectItemHandle handle)
    {
      SendTraceMessage(() => String.Format(Resource.MassParameterization_ErrorSettingCommunicationParameter_CAT_MESSAGE,
                             handle.Name,
                             parameterName),
        handle, TraceMessageType.Error);
    }
  }
}
