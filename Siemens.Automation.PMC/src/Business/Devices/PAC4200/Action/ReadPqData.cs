/*
 * Reads power-quality events from the PAC4200 event memory over Modbus, keeps only events of type
 * 38, 39 or 40 as m_PqData entries, then reads the dip, swell and interrupt counters. Execute
 * first reads the newest event OID and the OID of the oldest stored record. It then picks a start
 * OID from the StartOID left by the previous run and pages through records ten at a time. On
 * success it stores the next OID to read back in StartOID, so a later call carries on from there.
 * Any call that does not finish sets Status and returns, and any exception becomes
 * CorruptedDataReceivedError.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils.Converter;
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action {
  public class ReadPqData : PAC4200DeviceAction, IPqDataReader {
    /// <summary>
    /// Working copy of the start OID; Execute sets it from StartOID and in the end to the OID after
    /// the last record read.
    /// </summary>
    private uint m_FirstOID;
    public List<m_PqData> PqDataList { get; set; }
    public uint SagCounter { get; set; }
    public uint SwellCounter { get; set; }
    public uint InterruptCounter { get; set; }
    /// <summary>
    /// Explicit interface property holding the resume position between runs; it can only be reached
    /// through an IPqDataReader cast, hence the casts of this.
    /// </summary>
    uint IPqDataReader.StartOID { get; set; }

    private readonly BigEndianConverter m_Converter = new BigEndianConverter();

    public ReadPqData(Device device, string actionText)
      : base(device, actionText) {
      m_FirstOID = 0;
      ((IPqDataReader)this).StartOID = 0;
      PqDataList = new List<m_PqData>();
    }

    public override void Execute() {
      var myMaster = (IPAC4200CustomMaster)Master;
      try {
        // This register holds the OID of the newest record, decoded big-endian into a uint.
        IModbusResponseWithData<ushort[]> response = Master.ReadHoldingRegisters(Device.ParameterSetChannels.Get<IAddress>("Counter/Internal/event counter"));
        if (response.CallState != CallStateEnum.Finished) {
          Status.SetFromCallStateEnum(response.CallState);
          return;
        }

        var crumbs = new BigEndianUShortArray(response.Result);
        object res = m_Converter.ConvertFrom(crumbs);
        uint lastOID = (uint)m_Converter.ConvertTo(res, typeof(uint));

        uint currentOid = lastOID;

        // Asking for one record at OID 0 returns the oldest record still held; its first four
        // bytes, big-endian, are its OID.
        IModbusResponseWithData<IList<byte[]>> firstOIDResponse = myMaster.ReadEventMemory(0, 1);
        if (firstOIDResponse.CallState != CallStateEnum.Finished) {
          Status.SetFromCallStateEnum(firstOIDResponse.CallState);
          return;
        }

        var oidArray = new byte[] {firstOIDResponse.Result[0][0], firstOIDResponse.Result[0][1], firstOIDResponse.Result[0][2], firstOIDResponse.Result[0][3]};
        var oidConv = new BigEndianByteArray(oidArray);
        res = m_Converter.ConvertFrom(oidConv);
        uint firstMemoryOid = (uint)m_Converter.ConvertTo(res, typeof(uint));

        m_FirstOID = ((IPqDataReader)this).StartOID;
        if (m_FirstOID < firstMemoryOid) {
          m_FirstOID = firstMemoryOid; //don't read events with lower OIDs than the firstMemoryOID (OIDs can be lost because of overflow)
        }

        // if OIDs were lost by overflow and restart of the recording then the last read OID will be 0xffffffff 
        // thus the reading should be done from the oldest entry in the memory
        if (m_FirstOID != uint.MaxValue) {
          // For uint.MaxValue currentOid keeps lastOID, so nrOfRecords is 0 and the loop makes a
          // single read starting at lastOID.
          currentOid = m_FirstOID;
        }

        // Example: StartOID 100, oldest 50, newest 120 gives currentOid 100 and nrOfRecords 20;
        // reads start at 100, 110 and 120, so the record at 120 is included. A start beyond
        // lastOID gives 0 and skips the loop.
        uint nrOfRecords = currentOid <= lastOID ? lastOID - currentOid : 0;
        // The bar advances one step per record below, whether or not the record is kept.
        ProgressBarDialog.SetMaximum((int)nrOfRecords);

        const int RECORDS_PER_READ = 10;

        uint loop = 0;
        // The device can return fewer than ten records, so currentOid and loop both advance by the
        // count actually returned.
        while (currentOid <= lastOID && loop <= nrOfRecords) {
          logger.DebugFormat("PAC4200.ReadPqData.Execute (currentOid = {0})", currentOid);

          IModbusResponseWithData<IList<byte[]>> response2 = myMaster.ReadEventMemory(currentOid, RECORDS_PER_READ);
          if (response2.CallState != CallStateEnum.Finished) {
            Status.SetFromCallStateEnum(response2.CallState);
            return; //*******************************************   return   *******************************
          }
          // An empty batch ends the loop early, and the current OID is still saved as StartOID.
          if (response2.Result.Count == 0) {
            break;
          }

          foreach (var data in response2.Result) {
            // Record layout as read here, big-endian: bytes 4–7 timestamp, 8–9 event type, 16–19
            // duration, 20–23 residual voltage, 24–27 phases, 28–31 nominal voltage. A kept record
            // shorter than 32 bytes throws and ends in CorruptedDataReceivedError.
            var eventArray = new byte[] {data[8], data[9]};
            var eventBigEndianArray = new BigEndianByteArray(eventArray);
            res = m_Converter.ConvertFrom(eventBigEndianArray);
            ushort eventType = (ushort)m_Converter.ConvertTo(res, typeof(ushort));

            if (eventType == 38 || eventType == 39 || eventType == 40) {
              var dateArray = new byte[] {data[4], data[5], data[6], data[7]};
              // The decoded time is re-tagged as UTC without shifting its ticks.
              DateTime utcDate = new DateTime(TransportValueConverter.CrumbsToDateTime(dateArray).Ticks, DateTimeKind.Utc);

              var durationArray = new byte[] { data[16], data[17], data[18], data[19] };
              var durationConv = new BigEndianByteArray(durationArray);
              res = m_Converter.ConvertFrom(durationConv);
              // Multiplying by 1000 turns seconds into milliseconds, e.g. 0.25 s becomes 250.
              float duration = (float)m_Converter.ConvertTo(res, typeof(float))*1000; //original value - seconds

              var residualVoltArray = new byte[] {data[20], data[21], data[22], data[23]};
              var residualConv = new BigEndianByteArray(residualVoltArray);
              res = m_Converter.ConvertFrom(residualConv);
              float residualVoltage = (float)m_Converter.ConvertTo(res, typeof(float));

              var nominalVoltArray = new byte[] { data[28], data[29], data[30], data[31] };
              var nominalConv = new BigEndianByteArray(nominalVoltArray);
              res = m_Converter.ConvertFrom(nominalConv);
              float nominalVoltage = (float)m_Converter.ConvertTo(res, typeof(float));

              // Residual voltage as a percentage of nominal: 115 V of 230 V gives 50.
              float voltage = residualVoltage / nominalVoltage * 100;

              var phasesArray = new byte[] { data[24], data[25], data[26], data[27] };
              var phasesConv = new BigEndianByteArray(phasesArray);
              res = m_Converter.ConvertFrom(phasesConv);
              uint phases = (uint)m_Converter.ConvertTo(res, typeof(uint));

              m_PqData pqData = new m_PqData { m_timestamp = utcDate, m_duration = duration, m_voltage = voltage, m_phases = phases, m_eventID = eventType };
              PqDataList.Add(pqData);
            }

            ProgressBarDialog.PerformStep(1);
          }

          loop += (uint)response2.Result.Count;
          logger.DebugFormat("PAC4200.ReadPqData.Execute  numberOfRecords = {0}", loop);

          currentOid += (uint)response2.Result.Count;
        }
        // An early return above leaves StartOID unchanged, so the same records are read again on
        // the next run.
        m_FirstOID = currentOid;
        ((IPqDataReader)this).StartOID = currentOid;


        // The counters are read only after the event position has been saved, so a failure here
        // does not roll StartOID back.
        IModbusResponseWithData<ushort[]> response3 = Master.ReadHoldingRegisters(Device.ParameterSetChannels.Get<IAddress>("Counter/Internal/dip counter"));
        if (response3.CallState != CallStateEnum.Finished) {
          Status.SetFromCallStateEnum(response3.CallState);
          return;
        }
        var sagCrumbs = new BigEndianUShortArray(response3.Result);
        res = m_Converter.ConvertFrom(sagCrumbs);
        SagCounter = (uint)m_Converter.ConvertTo(res, typeof(uint));

        IModbusResponseWithData<ushort[]> response4 = Master.ReadHoldingRegisters(Device.ParameterSetChannels.Get<IAddress>("Counter/Internal/swell counter"));
        if (response4.CallState != CallStateEnum.Finished) {
          Status.SetFromCallStateEnum(response4.CallState);
          return;
        }
        var swellCrumbs = new BigEndianUShortArray(response4.Result);
        res = m_Converter.ConvertFrom(swellCrumbs);
        SwellCounter = (uint)m_Converter.ConvertTo(res, typeof(uint));

        IModbusResponseWithData<ushort[]> response5 = Master.ReadHoldingRegisters(Device.ParameterSetChannels.Get<IAddress>("Counter/Internal/Interrupt counter"));
        if (response5.CallState != CallStateEnum.Finished) {
          Status.SetFromCallStateEnum(response5.CallState);
          return;
        }
        var interruptCrumbs = new BigEndianUShortArray(response5.Result);
        object interr = m_Converter.ConvertFrom(interruptCrumbs);
        InterruptCounter = (uint)m_Converter.ConvertTo(interr, typeof(uint));
      }
      catch (Exception ex) {
        // Entries already added to PqDataList and counters already set are kept when an exception
        // ends the run.
        logger.Debug(ex.Message);
        Status.SetError<CorruptedDataReceivedError>();
      }
    }
  }
}
