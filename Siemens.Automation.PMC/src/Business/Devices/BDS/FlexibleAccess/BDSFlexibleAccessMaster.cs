/*
 * Extends FlexibleAccessMaster for BDS devices by building hex-string request payloads for
 * register writes and data-log reads. WriteMultipleRegisters follows every successful base write
 * with WaitForAcknowledge, which polls dataset 1 until the device clears its delayed-acknowledge
 * flag, then turns rejection or a BDS state bit into an error response. ReadDataLog pages through
 * a data log in batches of up to 0xff records, reopening the connection first if needed. DataSet1
 * splits a dataset-1 read into header, delayed-acknowledge and BDS state bytes. CreateWriter hands
 * multi-property writes to BDSFlexibleAccessWriteExecutor, which calls back into
 * WriteMultipleRegisters for each property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.FlexibleAccess;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Profibus;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business.Devices.BDS.FlexibleAccess
{
    public class BDSFlexibleAccessMaster : FlexibleAccessMaster, ICommunicationMaster,ICustomMaster
    {
        #region private fields

        private const string DATASET_1 = "1";

        #endregion
        #region properries
        /// <summary>
        /// Written into the pre-write and command write requests; both constructors set it to 0.
        /// </summary>
        public int SlaveAddress { get; set; }
        #endregion

        #region Constructor

        public BDSFlexibleAccessMaster(string commReference, string commServerProgId, int timeout)
            : base(commReference, commServerProgId, timeout)
        {
            SlaveAddress = 0;
        }

        public BDSFlexibleAccessMaster(Guid deviceGuid, ProfibusConnectionType connectionType, int profibusAddress, ushort timeout)
            : base(deviceGuid, connectionType, profibusAddress, timeout)
        {
            SlaveAddress = 0;
        }

        #endregion

        #region public methods

        /// <summary>
        /// A base write that is not Finished is returned unchanged, so acknowledge polling only
        /// happens after a successful write, and that polling may replace the response.
        /// </summary>
        public override IModbusResponse WriteMultipleRegisters(IAddress startAddress, ActionCommand command)
        {
            var writeResponse = base.WriteMultipleRegisters(startAddress, command);
            if (writeResponse.CallState != CallStateEnum.Finished)
			    return writeResponse;

            WaitForAcknowledge(ref writeResponse);
            return writeResponse;
        }


        /// <summary>
        /// Collects records from startOid until a batch reaches endOid, the device returns zero
        /// records, or a request fails; a failure only ends the loop, so records gathered so far
        /// are still returned.
        /// </summary>
        IModbusResponseWithData<IEnumerable<byte[]>> ICommunicationMaster.ReadDataLog(DataLogId id,uint startOid,  uint endOid,
            int slot, Func<byte[], double, bool> processRecord)
        {
            if (m_StopCommunication)
            {
                return new ModbusResponseWithData<IEnumerable<byte[]>>(new ModbusResponse(CallStateEnum.StoppedByUser));
            }

            if (!m_RequestDispatcher.Connected)
            {
                // in onlinedetectionmode we cannot use the old CommunicationReference => a new login is necessary
                m_CommunicationRefference = m_RequestDispatcher.Open();
                if (String.IsNullOrEmpty(m_CommunicationRefference))
                    return new ModbusResponseWithData<IEnumerable<byte[]>>(new ModbusResponse(CallStateEnum.NetworkBroken));
            }

            var resultList = new List<byte[]>();

            var currentStartOid = startOid;

            while (true)
            {

                // Each request asks for up to 0xff records starting at currentStartOid.
                var request = new ProfibusFlexibleAccessRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(), m_TransactionIdCounter.GetNextId(),
                    slot.ToString(), DATASET_TO_READ_DATA_LOG, GetWriteRequestForDataLog(id, currentStartOid, 0xff));

                m_RequestDispatcher.BeginRequest(request);
                m_RequestDispatcher.EndRequest(request);

                if (!request.Success)
                {
                    EvaluateError(request);
                    break;
                }

                var numberRead = DataParser.GetNumberOfRecords(request.ResponseData);

                if (numberRead == 0)
                    break;

                // For example, a batch whose first OID is 100 with 255 records gives lastReadOid
                // 354, and the next request starts at 355.
                var lastReadOid =
                    (uint)(DataParser.GetOidOfFirstRecord(request.ResponseData) + numberRead - 1);

                var records = DataParser.ToByteArrayList(request.ResponseData, 7);

                if (processRecord != null)
                {
                    // Each batch is passed to processRecord in reverse order, always with 0 as the
                    // second argument; a false return ends the read at once with a Finished
                    // response that carries no records.
                    foreach (var record in records.Reverse())
                    {
                        if (!processRecord(record, 0))
                        {
                            return new ModbusResponseWithData<IEnumerable<byte[]>>(new ModbusResponse(CallStateEnum.Finished));
                        }
                    }
                }

                resultList.AddRange(records);

                if (endOid <= lastReadOid)
                    break;

                currentStartOid = lastReadOid + 1;
            }

            return new ProfibusResponse<IEnumerable<byte[]>>(resultList);
        }

        #endregion

        #region protected methods
        protected override ICommandExecutor CreateWriter(IEnumerable<IAddress> data)
        {
            return new BDSFlexibleAccessWriteExecutor(this, data);
        }
        #endregion

        #region private methods

        /// <summary>
        /// Builds start address minus one (4 hex digits), slave address (2), write command "01" and
        /// preselector id (4). With PreSelectorAddress 1, SlaveAddress 0 and PreSelectorId 5 the
        /// result is "000000010005".
        /// </summary>
        protected override string GetPreWriteRequest(IAddress address)
        {
            var flexibleAccessStartAddress = (address.PreSelectorAddress - 1).ToString("x4");
            var flexibleAccessWriteCommand = "01";
            var flexibleAccessSlaveId = SlaveAddress.ToString("x2"); // 0, frei wählbar, bei BDS brauch man kein aderssierung
            var flexibleAccessPreselectorId = address.PreSelectorId.ToString("x4");
            return flexibleAccessStartAddress + flexibleAccessSlaveId + flexibleAccessWriteCommand + flexibleAccessPreselectorId;
        }

        /// <summary>
        /// Builds register address minus one, the address's own ModbusAddress and its Count, as 4,
        /// 2 and 2 hex digits.
        /// </summary>
        protected override string GetWriteRequest(IAddress address)
        {
            var flexibleAccessStartAddress = (address.RegisterAddress - 1).ToString("x4");
            var flexibleAccessModbusSlaveAddress = address.ModbusAddress.ToString("x2");
            var flexibleAccessModbusByteCount = address.Count.ToString("x2");
            return flexibleAccessStartAddress + flexibleAccessModbusSlaveAddress + flexibleAccessModbusByteCount;
        }

        /// <summary>
        /// Uses SlaveAddress rather than address.ModbusAddress and appends each register as 4 hex
        /// digits. RegisterAddress 10 with registers {1, 0x1234} gives "0009" + "00" + "02" +
        /// "0001" + "1234".
        /// </summary>
        protected override string GetWriteRequest(IAddress address, ActionCommand command)
        {
            var registers = command.ToUShorts();
            var flexibleAccessStartAddress = (address.RegisterAddress - 1).ToString("x4");
            var flexibleAccessModbusByteCount = registers.Length.ToString("x2");
            var requestString = flexibleAccessStartAddress + SlaveAddress.ToString("x2") + flexibleAccessModbusByteCount;
            for (int i = 0; i < registers.Length; i++)
            {
                var flexibleAccessWriteValue = registers[i].ToString("x4");
                requestString = requestString + flexibleAccessWriteValue;
            }
            return requestString;
        }

        /// <summary>
        /// With startOid 256 and count 0xff this gives the DataLogId byte in 2 hex digits, then
        /// "00", "00000100" and "ff".
        /// </summary>
        private string GetWriteRequestForDataLog(DataLogId dataLogId,uint startOid, uint count)
        {
            var flexibleAccessDataLogId = dataLogId.ToByte().ToString("x2"); // FC == DataLogId
            var flexibleAccessDataLogAddress = "00"; // only one datalog, so always 0
            var flexibleAccessDataLogOid = startOid.ToString("x8");
            var flexibleAccessDataLogOidCount = count.ToString("x2"); // max 0xff
            return flexibleAccessDataLogId + flexibleAccessDataLogAddress + flexibleAccessDataLogOid + flexibleAccessDataLogOidCount;
        }

        /// <summary>
        /// Replaces writeResponse only on a read failure, a rejection or the BDS state bit;
        /// otherwise the caller's response is kept.
        /// </summary>
        void WaitForAcknowledge(ref IModbusResponse writeResponse)
        {
            // The loop below runs at most 120 times with a 200 ms sleep each time, so the wait
            // lasts roughly 24 seconds plus request time.
            var numberOfRetries = 120;

            var request = new ProfibusReadRequest(m_CommunicationRefference,
                m_TransactionIdCounter.GetNextId(), DATASET_1, DATASET_1);
            m_RequestDispatcher.BeginRequest(request);
            m_RequestDispatcher.EndRequest(request);

            if (!request.Success)
            {
                EvaluateError(request);
                writeResponse = new ProfibusResponse<ushort[]>();
                return;
            }

            var dataSet1 = new DataSet1(request.ResponseData);

            if (dataSet1.DelayedAcknowledgePart == null || dataSet1.DelayedAcknowledgePart.Length < 4)
            {
                //somtimes this seems to fail, the write wasn't rejected though
                return;
            }

            // Byte 0 of the delayed-acknowledge part is nonzero while the device is still busy,
            // and the same request object is re-sent each time with a fresh transaction id.
            while (request.Success && (dataSet1.DelayedAcknowledgePart[0] & 0xFF) > 0 && numberOfRetries-- > 0)
            {
                System.Threading.Thread.Sleep(200);

                request.TransactionId = m_TransactionIdCounter.GetNextId();
                m_RequestDispatcher.BeginRequest(request);
                m_RequestDispatcher.EndRequest(request);

                dataSet1 = new DataSet1(request.ResponseData);
            }

            if (!request.Success)
            {
                EvaluateError(request);
                writeResponse = new ProfibusResponse<ushort[]>();
                return;
            }

            // A nonzero byte 1 means the write was rejected; the BDS state check below runs
            // afterwards and can override this result.
            if ((dataSet1.DelayedAcknowledgePart[1] & 0xFF) > 0)
            {
                writeResponse = new ProfibusResponse<ushort[]>(CallStateEnum.WriteRejected);
            }

            //setting this exception ensures that BDS_DeviceValidaton Action is triggered
            if (dataSet1.BdsState.Length > 1 && ((dataSet1.BdsState[1] & 8) > 0))
            {
                writeResponse = new ProfibusResponse<ushort[]>(CallStateEnum.ModbusException, (ModbusExceptionEnum)0xF0);
            }
        }

        #endregion
        /// <summary>
        /// Offsets apply after the constructor drops the first 2 bytes: 10 header bytes, then 4
        /// delayed-acknowledge bytes, then the variable-length data that contains the BDS state.
        /// </summary>
        protected class DataSet1
        {
            private const int HEADERS_LENGTH = 10;
            private const int DELAYED_ACKNOWLEDGE_PART_LENGTH = 4;
            private const int BDS_STATE_LENGTH = 3;

            readonly byte[] rawData;

            public byte[] Headers
            {
                get { return rawData.Take(HEADERS_LENGTH).ToArray(); }
            }

            public byte[] DelayedAcknowledgePart
            {
                get { return rawData.Skip(HEADERS_LENGTH).Take(DELAYED_ACKNOWLEDGE_PART_LENGTH).ToArray(); }
            }

            public byte[] BdsState
            {
                get {
                    // The low 6 bits of the first byte give the selector count n, the byte at
                    // index n gives the ISW count m, and the 3 state bytes start at n + m; with
                    // data[0] = 0x02 and data[2] = 1 they are bytes 3 to 5. ElementAtOrDefault
                    // yields 0 when the data is too short, and Take may return fewer than 3 bytes.
                    var data = rawData.Skip(10 + DELAYED_ACKNOWLEDGE_PART_LENGTH).ToArray();
                    var numberOfSelectorData = data.ElementAtOrDefault(0) & 0x3F;
                    var numberOfIswData = data.ElementAtOrDefault(numberOfSelectorData);
                    var bdsStateDataOffset = numberOfSelectorData + numberOfIswData;
                    return data.Skip(bdsStateDataOffset).Take(BDS_STATE_LENGTH).ToArray(); }
            }

            public DataSet1(string dataSet1RawData)
            {
                // the first 2 bytes are the dataset id and the status of the read
                rawData = DataParser.ToByteArray(dataSet1RawData).Skip(2).ToArray();
            }
        }
    }
}
