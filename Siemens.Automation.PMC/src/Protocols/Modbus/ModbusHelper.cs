/*
 * Wraps a Modbus transport and its host to send register writes and combined read-write requests,
 * and to page through a device data log. Writes that come back with a busy or acknowledge
 * exception are repeated or settled by polling an acknowledge status register on the same slave,
 * which is then cleared. ReadDataLog walks OIDs from a start value. The caller builds each request
 * and can inspect each record with a progress percentage. The slave ID comes from the address when
 * it is positive, otherwise from the host, and register addresses go into requests one lower than
 * given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using log4net;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;

namespace Siemens.Automation.PMC.Protocols.Modbus
{
    public class ModbusHelper
    {
        protected IModbusTransport mTransport;
        protected ICommunicationMaster mHost;

        /// <summary>
        /// These are compared with the status word read from the acknowledge register. They are
        /// ordinary protected fields rather than constants, so a subclass can change them.
        /// </summary>
        protected int ACKNOWLEDGE_STATE_IDLE = 0;
        protected int ACKNOWLEDGE_STATE_INPROGRESS = 1;
        protected int ACKNOWLEDGE_STATE_SUCCESS = 2;
        protected int ACKNOWLEDGE_STATE_FAILURE = 3;

        /// <summary>
        /// Register polled and cleared after busy or acknowledge replies. It stays 0 unless it is
        /// set.
        /// </summary>
        public ushort AcknowledgeRegisterAddress { get; set; }
        /// <summary>
        /// Position of the status word among the words read from AcknowledgeRegisterAddress. The
        /// default 1 selects the second word.
        /// </summary>
        public ushort AcknowledgeStatusIndex { get; set; } = 1;

        /// <summary>
        /// Extra sends allowed in WriteSingle and WriteMulti. Starting from 5, the counter reads 4,
        /// 3, 2, 1, 0 and then -1 after each send, so at most six requests go out.
        /// </summary>
        protected int mRepeatAfterBusyState = 5;
        protected static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ModbusHelper(IModbusTransport transport, ICommunicationMaster host)
        {
            mTransport = transport;
            mHost = host;
        }

        /// <summary>
        /// Returns all records gathered, paired with the last finished response. When an OID never
        /// finishes and there is no earlier data-log result, it is paired with the failed response
        /// instead. processReq sends the request for an OID, always with 0 as its second argument.
        /// processRecord, when given, can end the read early by returning false.
        /// </summary>
        public ModbusResponseWithData<IEnumerable<byte[]>> ReadDataLog(uint startOid, uint endOid, Func<byte[], double, bool> processRecord, Func<uint, double, IModbusResponse> processReq)
        {
            IModbusResponse response = new ModbusResponse(CallStateEnum.Finished, null);
            var logRecordList = new List<byte[]>();
            uint currentOid = startOid;
            while (true)
            {
                //we might need to repeat a few times as long as the previous response was busy
                bool requestFinished = false;
                IModbusResponse failedResponse = null;
                // Up to five attempts per OID with a 2 s pause after each unfinished one; if all
                // fail, the previous response is reused below, or the read ends when there is none.
                for (int i = 0; i < 5; i++)
                {
                    IModbusResponse localResponse = processReq(currentOid, 0);
                    if (localResponse.CallState == CallStateEnum.Finished)
                    {
                        requestFinished = true;
                        response = localResponse;
                        break;
                    }
                    else
                    {
                        logger.ErrorFormat("Request could not completed. Communication state: {0}  currentOID: {1}", localResponse.CallState, currentOid);
                        failedResponse = localResponse;
                        Thread.Sleep(2 * 1000);
                    }
                }

                // The cast assumes processReq returns a response carrying a
                // ReadDataLogRequest.Result once a request has finished.
                if (!requestFinished && !(response is IModbusResponseWithData<ReadDataLogRequest.Result>))
                    return new ModbusResponseWithData<IEnumerable<byte[]>>(failedResponse, logRecordList);
                ReadDataLogRequest.Result result = ((IModbusResponseWithData<ReadDataLogRequest.Result>)response).Result;
                // Highest OID in this batch: StartOid 40 with 5 records gives 44.
                var lastReceivedOid = (uint)(result.StartOid + result.Records.Count - 1);

                // An empty batch ends the read before any record reaches processRecord.
                if (result.Records.Count == 0)
                    break;

                // After a failed OID, response still holds the previous finished result. Its
                // records are not processed or added again; only the OID advances by one.
                if (requestFinished)
                {
                    if (processRecord != null)
                    {
                        float endOidFloat = endOid;
                        // Progress counts one per record upward from currentOid and divides by
                        // endOid. With currentOid 10, endOid 100 and three records, the callback
                        // sees 11, 12 and 13. Records go to the callback in reverse list order,
                        // while logRecordList keeps the original order.
                        float currentNumberOfRecords = currentOid + 0;
                        foreach (byte[] log in result.Records.AsEnumerable().Reverse())
                        {
                            double progress = ++currentNumberOfRecords / endOidFloat * 100;

                            // Stopping here returns only the records of earlier batches; this
                            // batch is not added.
                            if (!processRecord(log, progress))
                                return new ModbusResponseWithData<IEnumerable<byte[]>>(response, logRecordList);
                        }
                    }

                    logRecordList.AddRange(result.Records);
                }

                // The read ends once a batch reaches or passes endOid.
                if (endOid <= lastReceivedOid)
                    break;

                //the update interval is different and we might receive multiple
                //records in a single response
                currentOid = requestFinished ? lastReceivedOid + 1 : currentOid + 1;
            }

            return new ModbusResponseWithData<IEnumerable<byte[]>>(response, logRecordList);
        }


        /// <summary>
        /// Sent once with 0 as the timeout argument, where WriteSingle passes the host's
        /// ResponseTimeout. There is no busy or acknowledge handling.
        /// </summary>
        public void WriteSingleNoResponse(IAddress address, ActionCommand command, out IModbusResponse response)
        {
            var asyncResult = mTransport.BeginRequest(new WriteSingleRegisterRequest(address.ModbusAddress > 0 ? (byte)(address.ModbusAddress) : mHost.SlaveId, 0,
                                                                                              (ushort)(address.RegisterAddress - 1), 
                                                                                              command.ToUShort()), null);

            response = mTransport.EndRequest(asyncResult);
        }

        /// <summary>
        /// Repeats the write while WaitForAnswer asks for it and the counter allows. WaitForAnswer
        /// may replace response with a new state. It is not consulted after the last allowed send,
        /// so that reply is returned as it came.
        /// </summary>
        public void WriteSingle(IAddress address, ActionCommand command, out IModbusResponse response)
        {
            int repeatCounter = mRepeatAfterBusyState;
            do
            {
                var asyncResult = mTransport.BeginRequest(
                    new WriteSingleRegisterRequest(
                        address.ModbusAddress > 0 ? (byte)(address.ModbusAddress) : mHost.SlaveId,
                        mHost.ResponseTimeout,
                        (ushort)(address.RegisterAddress - 1),
                        command.ToUShort()), null);

                response = mTransport.EndRequest(asyncResult);
                --repeatCounter;
            } while (repeatCounter >= 0 && WaitForAnswer(address, ref response));
        }

        /// <summary>
        /// Multi-register counterpart of WriteSingleNoResponse, sending the words from
        /// command.ToUShorts().
        /// </summary>
        public void WriteMultiNoResponse(IAddress address, ActionCommand command, out IModbusResponse response)
        {
            var asyncResult = mTransport.BeginRequest(new WriteMultipleRegistersRequest(address.ModbusAddress > 0 ? (byte)(address.ModbusAddress) : mHost.SlaveId, 0,
                                                                                              (ushort)(address.RegisterAddress - 1), 
                                                                                              command.ToUShorts()), null);

            response = mTransport.EndRequest(asyncResult);
        }

        /// <summary>
        /// Multi-register counterpart of WriteSingle, with the same counter and WaitForAnswer loop.
        /// </summary>
        public void WriteMulti(IAddress address, ActionCommand command, out IModbusResponse response)
        {
            int repeatCounter = mRepeatAfterBusyState;
            do
            {
                var asyncResult = mTransport.BeginRequest(new WriteMultipleRegistersRequest(address.ModbusAddress > 0 ? (byte)(address.ModbusAddress) : mHost.SlaveId, mHost.ResponseTimeout, 
                                                                                                  (ushort)(address.RegisterAddress - 1), 
                                                                                                  command.ToUShorts()), null);

                response = mTransport.EndRequest(asyncResult);
                --repeatCounter;
            } while (repeatCounter >= 0 && WaitForAnswer(address, ref response));
        }


        /// <summary>
        /// A single request that writes datatoWrite at writeAddress and reads two registers from
        /// readAddress. The slave ID is taken from writeAddress only.
        /// </summary>
        public void ReadWriteMultipleRegisters(IAddress writeAddress, IAddress readAddress, ushort[] datatoWrite, out IModbusResponse response)
        {
            var asyncResult = mTransport.BeginRequest(new ReadWriteMultipleRegistersRequest(writeAddress.ModbusAddress > 0 ? (byte)(writeAddress.ModbusAddress) : mHost.SlaveId, mHost.ResponseTimeout,
                                                                                              (ushort)(writeAddress.RegisterAddress - 1), datatoWrite,
                                                                                              (ushort)(readAddress.RegisterAddress - 1),
                                                                                              2 ), null);
            response = mTransport.EndRequest(asyncResult);
        }

        /// <summary>
        /// Returns true when the caller should send the write again. A busy reply repeats if the
        /// acknowledge register could be read. An acknowledge reply is settled from the status
        /// word. Any other reply repeats while its CallState is not Finished.
        /// </summary>
        private bool WaitForAnswer(IAddress writeAddress, ref IModbusResponse writeResponse)
        {
            // A failed status read has already set writeResponse to NetworkBroken, so returning
            // false ends the loop with that state.
            if (writeResponse.ExceptionCode == ModbusExceptionEnum.SlaveDeviceBusy)
                return WaitForEndOfLastRequest(writeAddress, ref writeResponse) != null;
            
            if (writeResponse.ExceptionCode == ModbusExceptionEnum.Acknowledge)
            {
                try
                {
                    var response = WaitForEndOfLastRequest(writeAddress, ref writeResponse);
                    if (response == null)
                        return false;
                    // Idle or still in progress becomes DeviceIsBusyByOtherClient, failure becomes
                    // WriteRejected and success becomes Finished. Any other value falls through to
                    // the CallState check at the end.
                    if (response.Result[AcknowledgeStatusIndex] == ACKNOWLEDGE_STATE_IDLE || response.Result[AcknowledgeStatusIndex] == ACKNOWLEDGE_STATE_INPROGRESS)
                    {
                        writeResponse = new ModbusResponse(CallStateEnum.DeviceIsBusyByOtherClient, null);
                        return false;
                    }
                    if (response.Result[AcknowledgeStatusIndex] == ACKNOWLEDGE_STATE_FAILURE)
                    {
                        writeResponse = new ModbusResponse(CallStateEnum.WriteRejected, null);
                        return false;
                    }
                    if (response.Result[AcknowledgeStatusIndex] == ACKNOWLEDGE_STATE_SUCCESS)
                    {
                        writeResponse = new ModbusResponse(CallStateEnum.Finished, null);
                        return false;
                    }
                }
                finally
                {
                    // Clears the acknowledge register on every exit from this branch, including
                    // the null case. After a successful poll this is the second clear.
                    ResetAcknowledgeStatus(writeAddress.ModbusAddress);
                }
            }
            return (writeResponse.CallState != CallStateEnum.Finished);
        }

        /// <summary>
        /// Polls the acknowledge register on the write's slave until the status word leaves the
        /// in-progress state or the tries run out, then clears the register and returns the last
        /// read. If the last read did not finish, it sets the out parameter to NetworkBroken and
        /// returns null.
        /// </summary>
        private IModbusResponseWithData<ushort[]> WaitForEndOfLastRequest(IAddress writeAddress, ref IModbusResponse writeResponser)
        {
            const int READ_DELAY = 100;
            // 6 * (1000 / 100) = 60 re-reads 100 ms apart, about six seconds plus read time.
            const int READ_TRIES = 6 * (1000 / READ_DELAY);

            IModbusResponseWithData<ushort[]> response = mHost.ReadHoldingRegisters(new Address((ushort)(AcknowledgeRegisterAddress)) { ModbusAddress = writeAddress.ModbusAddress } );
            int tryCount = READ_TRIES;
            while (response.CallState == CallStateEnum.Finished && response.Result[AcknowledgeStatusIndex] == ACKNOWLEDGE_STATE_INPROGRESS
                   &&  tryCount-- > 0)
            {
                Thread.Sleep(READ_DELAY);
                response = mHost.ReadHoldingRegisters(new Address((ushort)(AcknowledgeRegisterAddress)) { ModbusAddress = writeAddress.ModbusAddress });
            }
            
            // A status still in progress after 60 tries is returned like any other finished read.
            if (response.CallState != CallStateEnum.Finished)
            {
                writeResponser = new ModbusResponse(CallStateEnum.NetworkBroken, null);
                return null;
            }

            //reset pending acknowledges
            ResetAcknowledgeStatus(writeAddress.ModbusAddress);
            return response;
        }

        private void ResetAcknowledgeStatus(int modbusAddress)
        {
            // Writes two zero words starting at the acknowledge register of the given slave.
            mHost.WriteMultipleRegisters(new Address((ushort)(AcknowledgeRegisterAddress)) { ModbusAddress = modbusAddress }, new ActionCommand(new ushort[2] { 0, 0 }));
        }
    }
}
