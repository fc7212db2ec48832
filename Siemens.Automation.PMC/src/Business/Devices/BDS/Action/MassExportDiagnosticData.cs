/*
 * Collects diagnostic data from the gateway and from each breaker it lists, merges it into one
 * document and saves it as XML. Execute first reads the gateway's active and inactive breaker
 * lists. It splits them into breakers already known in the project and addresses with no project
 * item, then reads the gateway and each breaker into the shared m_DiagnosticData accumulator. Logs
 * and chunks are renumbered before export. Every read advances the progress bar by the same
 * m_ProgressBarStep, so the step must be set before the first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices.MCCB.Action;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.DeviceSearch;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
  internal class MassExportDiagnosticData : BDSDeviceAction
  {
    private double m_ProgressBarStep;
    /// <summary>
    /// Null until the first successful read; every later successful read is appended to it.
    /// </summary>
    private DiagnosticData m_DiagnosticData;

    public MassExportDiagnosticData(Device device, string actionText)
      : base(device, actionText)
    {
    }

    public override void Execute()
    {
      var availableDevices =
        Device.Handle.GetGatewayChildren()
        .Where(x => x.TypeId == TypeId.Sentron3VA)
        .ToList();

      // Addresses the gateway reports that no project child uses; Except also drops duplicates.
      // This is computed before the firmware filter, so a known child with old firmware is neither
      // read nor probed as missing.
      var missingBreakerAdresses =
        GetBreakerAddresses().Except(availableDevices.Select(x => x.Communication.ModbusAddress)).ToList();

      // Only children whose main and communication firmware are both at least 3.0 are read.
      availableDevices =
        availableDevices.Where(x => new Version(x.Communication.Firmware) >= new Version("3.0") &&
                             new Version(x.Communication.FirmwareCom) >= new Version("3.0"))
                        .ToList();

      // One step per breaker read plus one for the gateway: 3 readable children and 2 missing
      // addresses give 100/6, about 16.7 per read.
      m_ProgressBarStep = 100.0/(availableDevices.Count + missingBreakerAdresses.Count() + 1);

      // The gateway's own data is the base that breaker results are appended to; if this read
      // fails the first successful breaker result becomes the base instead.
      m_DiagnosticData = ReadBdsDiagnosticData(Device);

      // An anonymous gateway item of the same type gets the real gateway's communication settings.
      var searchDevice = new AnonymousDevices();
      var dummyGateway = searchDevice.Get(Device.Handle.TypeId, null);
      CopyCommunicationParametersFromDevice(dummyGateway);

      foreach (var dummyDevice in availableDevices)
      {
        Device device = (Device) dummyDevice.GetBody();
        var diagnosticData = Read3VADiagnosticData(device);
        // The first non-null result becomes the accumulator; later ones are appended after it in
        // read order, which keeps logs and chunks aligned for the renumbering.
        if (diagnosticData != null && m_DiagnosticData == null)
        {
          m_DiagnosticData = diagnosticData;
        }
        else if (diagnosticData != null)
        {
          m_DiagnosticData.WithEntities(m_DiagnosticData.Entities.Concat(diagnosticData.Entities));
          m_DiagnosticData.WithData(m_DiagnosticData.Data.Concat(diagnosticData.Data));
        }
      }

      // Missing addresses have no project item, so one anonymous breaker item is created, given
      // the gateway's Index and a fresh ObjectId, and attached under the gateway through the
      // command processor.
      var tempDevice = (Device) searchDevice.Get(TypeId.Sentron3VA, null).GetBody();
      tempDevice.Handle.Communication.DeviceInterface = 0;
      tempDevice.Handle.Index = Device.Handle.Index;
      tempDevice.Handle.ObjectId = ObjectId.New();
      CommandProcessor.Instance.Do(new CommandSetGatewayDevice(Device.Handle, tempDevice.Handle, true, false));

      foreach (var address in missingBreakerAdresses)
      {
        // The same temporary item is reused for every probe; only its Modbus address changes.
        tempDevice.Handle.Communication.ModbusAddress = address;
        var diagnosticData = Read3VADiagnosticData(tempDevice);
        if (diagnosticData != null && m_DiagnosticData == null)
        {
          m_DiagnosticData = diagnosticData;
        }
        else if (diagnosticData != null)
        {
          m_DiagnosticData.WithEntities(m_DiagnosticData.Entities.Concat(diagnosticData.Entities));
          m_DiagnosticData.WithData(m_DiagnosticData.Data.Concat(diagnosticData.Data));
        }
      }

      AdjustIdAndChunk(m_DiagnosticData);

      DiagnosticDataXmlExporter.SaveDiagnosticData(m_DiagnosticData, Device.Handle.TypeId.GetDefaultText());
    }

    /// <summary>
    /// Numbers every log of every component of every entity from 1 in enumeration order, then
    /// rebuilds Data with chunk ids "1", "2", ... in list order, keeping each encoding and payload.
    /// A gateway giving 2 logs and chunks plus one breaker giving 3 yields logs 1..5 and chunks
    /// "1".."5", so the nth log matches the nth chunk when each source lists them in the same
    /// order.
    /// </summary>
    private void AdjustIdAndChunk(DiagnosticData diagnosticData)
    {
      int key = 1;
      foreach (var log in from component in
                            diagnosticData.Entities
                          select
                            component.Components.Select(x => x.Logs)
                          into logSet
                          from log in logSet.SelectMany(logs => logs)
                          select log)
      {
        log.WithChunk(key);
        key = key + 1;
      }

      List<DiagnosticData.Chunk> chunkss = new List<DiagnosticData.Chunk>();
      key = 1;

      foreach (var chunk in diagnosticData.Data)
      {
        DiagnosticData.Chunk oChunk = new DiagnosticData.Chunk(key.ToString(), chunk.Encoding, chunk.ChunkData);
        chunkss.Add(oChunk);
        key = key+1;
      }

      diagnosticData.WithData(chunkss);
    }

    /// <summary>
    /// Reads six breaker-list parameters from the gateway, each holding four slots, so at most 24
    /// addresses result. A list whose read fails is skipped, a slot holding 255 is not added, and
    /// duplicates are kept.
    /// </summary>
    private IEnumerable<int> GetBreakerAddresses()
    {
      Tuple<string, bool>[] tuples = new[]
        {
          Tuple.Create("BDS_ACTIVE_BREAKER_0_3", true),
          Tuple.Create("BDS_ACTIVE_BREAKER_4_7", true),
          Tuple.Create("BDS_INACTIVE_BREAKER_0_3", false),
          Tuple.Create("BDS_INACTIVE_BREAKER_4_7", false),
          Tuple.Create("BDS_INACTIVE_BREAKER_8_11", false),
          Tuple.Create("BDS_INACTIVE_BREAKER_12_15", false)
        };

      List<int> addresses = new List<int>();
      foreach (var tuple in tuples)
      {
        var apc = Device.ParameterSetProperties.Get<ICompound>(tuple.Item1);
        var deviceValues = ReadValue(Device, apc);
        if (deviceValues == null)
        {
          continue;
        }

        // Storing the raw words in the compound is what lets the unit-address sub-properties below
        // be read from it.
        apc.TransportValue = deviceValues;
        for (int i = 0; i < 4; ++i)
        {
          ushort address = Device.ParameterSetProperties.Get<IProperty>(tuple.Item1 + "/ARR_4_BREAKERLIST_BREAKER_" + i + "_BREAKERLIST_UNIT_ADDRESS").Value.ToUShort();
          if (address == 255)
          {
            continue;
          }

          addresses.Add(address);
        }
      }

      return addresses;
    }

    /// <summary>
    /// Runs the ReadSingleDeviceProperty command, setting the property and capturing its result in
    /// the callback; returns the raw words, or null when the command did not succeed.
    /// </summary>
    private ushort[] ReadValue(Device device, IDeviceProperty address)
    {
      IResult readResult = null;
      device.CmdDeviceAction((Command) device.GetParameterSet().DictionaryCommands["ReadSingleDeviceProperty"],
        x =>
        {
          ((IReadSingleDeviceProperty) x).DeviceProperty = address;
          readResult = ((IReadSingleDeviceProperty) x).Result;
        });

      if (!device.CmdDeviceActionSucceed)
      {
        return null;
      }

      return readResult.Content;
    }

    /// <summary>
    /// Runs ExtractDiagnosticData on a breaker; the progress step is taken whether or not it
    /// succeeds, and a failure yields null.
    /// </summary>
    private DiagnosticData Read3VADiagnosticData(Device device)
    {
      DiagnosticDataWrapper readResult = null;
      device.CmdDeviceAction((Command) device.GetParameterSet().DictionaryCommands["ExtractDiagnosticData"],
        x =>
        {
          readResult = ((MCCB.Action.ExtractDiagnosticData) x).Result;
        });

      ProgressBarDialog.PerformStep(m_ProgressBarStep);

      if (!device.CmdDeviceActionSucceed)
      {
        return null;
      }

      return readResult.Content;
    }

    private DiagnosticData ReadBdsDiagnosticData(Device device)
    {
      DiagnosticDataWrapper readResult = null;
      device.CmdDeviceAction((Command)Device.GetParameterSet().DictionaryCommands["ExtractDiagnosticData"],
        x =>
        {
          readResult = ((ExtractDiagnosticData) x).Result;
        });

      ProgressBarDialog.PerformStep(m_ProgressBarStep);

      if (!device.CmdDeviceActionSucceed)
      {
        return null;
      }

      return readResult.Content;
    }

    /// <summary>
    /// Copies interface, slot, Modbus, Profibus, RS485 and TCP settings from the real gateway.
    /// </summary>
    private void CopyCommunicationParametersFromDevice(IProjectItemHandle dummyGateway)
    {
      dummyGateway.Communication.DeviceInterface = Device.Handle.Communication.DeviceInterface;
      dummyGateway.Communication.PCInterface = Device.Handle.Communication.PCInterface;
      dummyGateway.Communication.Slot1 = Device.Handle.Communication.Slot1;
      dummyGateway.Communication.Slot2 = Device.Handle.Communication.Slot2;
      dummyGateway.Communication.ModbusAddress = Device.Handle.Communication.ModbusAddress;
      dummyGateway.Communication.Profibus.Address = Device.Handle.Communication.Profibus.Address;
      dummyGateway.Communication.Rs485.BaudRate = Device.Handle.Communication.Rs485.BaudRate;
      dummyGateway.Communication.Rs485.Format = Device.Handle.Communication.Rs485.Format;
      dummyGateway.Communication.Rs485.Protocol = Device.Handle.Communication.Rs485.Protocol;
      dummyGateway.Communication.Tcp.Gateway = Device.Handle.Communication.Tcp.Gateway;
      dummyGateway.Communication.Tcp.GatewayPort = Device.Handle.Communication.Tcp.GatewayPort;
      dummyGateway.Communication.Tcp.HostAddress = Device.Handle.Communication.Tcp.HostAddress;
      dummyGateway.Communication.Tcp.MacAddress = Device.Handle.Communication.Tcp.MacAddress;
      dummyGateway.Communication.Tcp.Port = Device.Handle.Communication.Tcp.Port;
      dummyGateway.Communication.Tcp.Protocol = Device.Handle.Communication.Tcp.Protocol;
      dummyGateway.Communication.Tcp.SubnetMask = Device.Handle.Communication.Tcp.SubnetMask;
    }
  }
}
