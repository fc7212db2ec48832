/*
 * Extends the Modbus TCP master with a CDC data log read that works in two phases. A read request
 * makes the device prepare its reply, and the records are then fetched from holding registers once
 * a delayed-acknowledge status register reports success. ReadDataLog walks the OID range in
 * chunks, retrying each chunk, passing each record to an optional callback that can abort, and
 * collecting the records. After each fetch attempt the status register is written back to zero,
 * and the read request itself is sent under the transport lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Business.Devices.CDC.Modbus
{
    /// <summary>
    /// The CDC implementation of a modbus master
    /// </summary>
    public class CDCModbusTcpMaster : ModbusTcpMaster, ICommunicationMaster
    {
        private const int DeviceAcknowledgeStatusIndex = 1;

        #region Properties

        public int Log { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// The acknowledge register address comes from the PARAM_DELAYED_ACKNOWLEDGE_COMMAND_STATUS
        /// property of the device itself when it is a CDC, otherwise of its gateway parent when
        /// that is a CDC; for any other device the base class's address is left unchanged.
        /// </summary>
        public CDCModbusTcpMaster(byte slaveId, IModbusTransport transport, Device device) : base(slaveId, transport)
        {
            var deviceCommStatus = "PARAM_DELAYED_ACKNOWLEDGE_COMMAND_STATUS";

            if (device.Handle.TypeId == TypeId.CDC)
            {
                this.AcknowledgeRegisterAddress = device.ParameterSetProperties.Get<IDeviceProperty>(deviceCommStatus).RegisterAddress;
            }
            else if (device.Handle.GetGatewayParent().TypeId == TypeId.CDC)
            {
                this.AcknowledgeRegisterAddress = device.Handle.GetGatewayParent().GetBody().ParameterSetProperties
                    .Get<IDeviceProperty>(deviceCommStatus).RegisterAddress;
            }

            this.AcknowledgeStatusIndex = DeviceAcknowledgeStatusIndex;
        }

        #endregion

        #region ICommunicationMaster Members

        IModbusResponseWithData<IEnumerable<byte[]>> ICommunicationMaster.ReadDataLog(DataLogId id, uint startOid, uint endOid, int slot, Func<byte[], double, bool> processRecord)
        {
            // Starts as Finished with no data, so a read in which no chunk ever succeeds still
            // returns Finished with an empty record list.
            IModbusResponse lastSuccesfulResponse = new ModbusResponse(CallStateEnum.Finished, null);
            var readRecords = new List<byte[]>();
            // Kept because endOid is overwritten with the last OID of every received chunk.
            var originalEndOidFromRequest = endOid;
            var currentStartOid = startOid;
            while (true)
            {
                var oldStartReceived = false;
                // Up to five attempts per chunk, with a two-second pause after each failed
                // attempt.
                for (int i = 0; i < 5; ++i)
                {
                    var response = SendReadRequest(id, currentStartOid, ref oldStartReceived);
                    if (response.CallState == CallStateEnum.Finished)
                    {
                        oldStartReceived = true;
                        lastSuccesfulResponse = response;
                        break;
                    }
                    else
                    {
                        Thread.Sleep(2000);
                    }
                }

                if (oldStartReceived)
                {
                    // The request only triggers the device; the chunk's records are fetched here
                    // through the acknowledge registers. A failure there ends the whole read and
                    // returns the records collected so far.
                    var delayedExceptionResult = DelayedAcknowledgeExceptionIsReceived(startOid, originalEndOidFromRequest, processRecord); 
                    if (delayedExceptionResult.CallState == CallStateEnum.ModbusException)
                    {
                        return new ModbusResponseWithData<IEnumerable<byte[]>>(delayedExceptionResult, readRecords);
                    }

                    lastSuccesfulResponse = delayedExceptionResult;
                    ReadDataLogRequest.Result result = ((IModbusResponseWithData<ReadDataLogRequest.Result>)delayedExceptionResult).Result;
                    // Last OID in this chunk: StartOid 30 with 20 records gives 49, so the next
                    // chunk starts at 50.
                    endOid = (uint)(result.StartOid + result.Records.Count - 1);

                    if (result.Records.Count == 0)
                    {
                        //Never should be happen
                        break;
                    }

                    if (processRecord != null)
                    {
                        // Percent is records counted from the requested start OID over the
                        // requested OID range. For example, start 0, end 199, first record gives
                        // 1/200*100 = 0.5.
                        var totalCount = (float)originalEndOidFromRequest - startOid + 1;
                        var recordsCount = (float)currentStartOid - startOid;

                        // Records are handed to the callback last one first, while readRecords
                        // keeps the received order.
                        foreach (var record in result.Records.AsEnumerable().Reverse())
                        {
                            double percentage = (++recordsCount / totalCount) * 100;
                            var abort = processRecord(record, percentage);
                            if (abort)
                            {
                                // An abort returns only the earlier chunks, because this chunk is
                                // added to readRecords after the callback loop.
                                return new ModbusResponseWithData<IEnumerable<byte[]>>(lastSuccesfulResponse, readRecords);
                            }
                        }
                    }
                    readRecords.AddRange(result.Records);
                    // Stops once the chunk reaches or passes the requested end OID.
                    if (originalEndOidFromRequest <= endOid)
                    {
                        break;
                    }
                }

                // Resumes after the last delivered OID, or skips one OID when every attempt for
                // this chunk failed, ending once the requested end OID has been passed.
                if (!oldStartReceived && currentStartOid >= originalEndOidFromRequest)
                {
                    break;
                }
                currentStartOid = oldStartReceived ? endOid + 1 : currentStartOid + 1;
            }

            return new ModbusResponseWithData<IEnumerable<byte[]>>(lastSuccesfulResponse, readRecords);
        }

        /// <summary>
        /// Sends the request on each of ten passes under the transport lock, pausing one second
        /// after a SlaveDeviceBusy exception, and returns the last pass's response;
        /// responseReceived becomes true if any pass finished.
        /// </summary>
        private IModbusResponse SendReadRequest(DataLogId id, uint currentStartOid, ref bool responseReceived)
        {
            IModbusResponse response = null;
            for (int i = 10; i > 0; --i) {
                lock (mTransportLock)
                {
                    var asynchResult = mTransport.BeginRequest(new ReadDataLogRequest(mSlaveId, mResponseTimeout, id.ToByte(), currentStartOid, 255), null);
                    response = mTransport.EndRequest(asynchResult);
                    if (response.ExceptionCode == ModbusExceptionEnum.SlaveDeviceBusy)
                    {
                        Task.Delay(TimeSpan.FromMilliseconds(1000)).Wait();
                    }

                    if (response.CallState == CallStateEnum.Finished)
                    {
                        responseReceived = true;
                    }
                }
            }
            return response;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Returns the parsed chunk, or a ModbusException response when the acknowledge status
        /// never reaches Success, the register read fails or parsing fails; the status register is
        /// reset in every case.
        /// </summary>
        private IModbusResponse DelayedAcknowledgeExceptionIsReceived(uint startOid, uint endOid, Func<byte[], double, bool> processRecord)
        {
            try
            {
                // wait for acknowledge to finish 
                if (!WaitForAcknowledgeFinish(this.mSlaveId))
                    return new ModbusResponse(CallStateEnum.ModbusException, null);

                // Reads the register block at 0x1002 described by the Address, sent to this
                // master's slave.
                var responseWithAcknowledge = ((ICommunicationMaster)this).ReadHoldingRegisters(new Address(0x1002, 0x79) { ModbusAddress = mSlaveId });
                    
                if (responseWithAcknowledge.CallState == CallStateEnum.Finished)
                {
                    // The registers hold the device's data log reply (function code, byte count, records), big-endian.
                    IModbusResponse result = new ReadDataLogRequest(mSlaveId, mResponseTimeout, 0, startOid, 0).Parse(new RegisterStream(BigEndianConverter.Convert(responseWithAcknowledge.Result).Bytes));
                    if (result.CallState == CallStateEnum.Finished)
                        return result;
                }
            }
            finally
            {
                ResetAcknowledgeStatus(this.mSlaveId);
            }

            return new ModbusResponse(CallStateEnum.ModbusException, null);
        }

        /// <summary>
        /// Polls the status word at 0x107B up to 100 times: Success gives true, Idle or Failure
        /// give false, and InProgress waits 300 ms, so a reply gets about 30 seconds. A read with
        /// no result polls again at once, and 100 polls without a verdict give false.
        /// </summary>
        private bool WaitForAcknowledgeFinish(byte modbusAddress)
        {
            bool returnCode = false;

            for (int i = 100; i > 0; --i)
            {
                // wait for acknowledge status change

                var AcknowledgeStatus = ((ICommunicationMaster)this).ReadHoldingRegisters(new Address(0x107B) { ModbusAddress = mSlaveId });

                if (AcknowledgeStatus.Result != null)
                {
                    // The first register read is taken as the status; a value outside the four
                    // enum members throws ArgumentOutOfRangeException.
                    var status = (DelayedAcknowledgeStatus)AcknowledgeStatus.Result[0];
                    switch (status)
                    {
                        case DelayedAcknowledgeStatus.Idle:
                        case DelayedAcknowledgeStatus.Failure:
                        {
                            return false;
                        }
                        case DelayedAcknowledgeStatus.InProgress:
                        {
                            Task.Delay(TimeSpan.FromMilliseconds(300)).Wait();
                            break;
                        }
                        case DelayedAcknowledgeStatus.Success:
                        {
                            return true;
                        }
                        default:
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                    }
                }
            }
            return returnCode;
        }

        /// <summary>
        /// Writes two zero words starting at 0x107B, and zero is Idle in DelayedAcknowledgeStatus.
        /// </summary>
        private void ResetAcknowledgeStatus(int modbusAddress)
        {
            ((ICommunicationMaster)this).WriteMultipleRegisters(new Address(0x107B) { ModbusAddress = modbusAddress }, new ActionCommand(new ushort[2]));
        }

        #endregion

        /// <summary>
        /// The bytes of registers read, as the network stream a reply is parsed from.
        /// </summary>
        private class RegisterStream : WriteThroughStream
        {
            /// <summary>
            /// The whole byte array is loaded into the buffer up front, so the parser reads only
            /// these bytes.
            /// </summary>
            public RegisterStream(byte[] bytes) : base("registers", bytes.Length)
            {
                FillBuffer(bytes, 0, bytes.Length);
            }

            public override int InfiniteTimeout => -1;

            /// <summary>
            /// Writes are discarded; this stream only serves the bytes already loaded.
            /// </summary>
            public override void Write(byte[] buffer, int offset, int count)
            {
            }
        }

        /// <summary>
        /// Values of the status word at 0x107B as WaitForAcknowledgeFinish interprets them.
        /// </summary>
        private enum DelayedAcknowledgeStatus
        {
            Idle = 0,
            InProgress = 1,
            Success = 2,
            Failure = 3
        }
    }
}
