/*
 * Presents a Profibus connection through the Modbus-style ICommunicationMaster interface, turning
 * register reads and writes into whole-dataset read and write requests that go through a
 * dispatcher shared per device reference. Each constructor obtains a dispatcher record holding the
 * dispatcher, a transaction id counter and a connection reference, and Close gives this master's
 * reference number back. Most request methods first honour the stop flag, reopen the connection
 * when the dispatcher reports it is not connected, build a request with a fresh transaction id,
 * call BeginRequest then EndRequest, and copy the request's error into LastError on failure.
 * Writes read the current dataset first and splice the new values into its hex text, so registers
 * that are not written keep their values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols.FlexibleAccess;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Protocols.Step7;

namespace Siemens.Automation.PMC.Protocols.Profibus
{
    public class ProfibusMaster : IProfibusMaster
    {
        #region Fields

        /// <summary>
        /// Dataset number for which writes skip reading the current contents and the read-back
        /// check; a zero-filled image is used as the base instead.
        /// </summary>
        protected const ushort WRITEONLY_DATASET = 93;
        /// <summary>
        /// Slot number, as text, sent with every request this class builds.
        /// </summary>
        protected const string SLOT = "1";
        /// <summary>
        /// Taken from the dispatcher record at construction; each GetNextId call supplies the
        /// transaction id string of one request.
        /// </summary>
        protected readonly TransactionIdCounter m_TransactionIdCounter;
        protected readonly ProfibusRequestDispatcher m_RequestDispatcher;
        /// <summary>
        /// Connection reference passed into every request; it is replaced by the result of Open
        /// whenever the dispatcher is found disconnected.
        /// </summary>
        protected string m_CommunicationRefference;
        /// <summary>
        /// Length in characters of the zero-filled dataset image used when writing the write-only
        /// dataset; both constructors set it, and DefaultDatasetLength lets callers change it.
        /// </summary>
        protected ushort DEFAULT_DATASET_LENGTH;
        /// <summary>
        /// Key of the shared dispatcher record, handed back to ProfibusRequestDispatcher.Delete in
        /// Close.
        /// </summary>
        protected readonly string m_DeviceReference;
        /// <summary>
        /// Reference number returned by the dispatcher factory; Delete removes exactly this number
        /// from the record's reference list.
        /// </summary>
        protected readonly int m_MasterReference;
        /// <summary>
        /// Set by StopCommunication and cleared by ResumeCommunication; while it is set, requests
        /// return StoppedByUser without touching the bus.
        /// </summary>
        protected bool m_StopCommunication;

        #endregion

        #region Properties

        /// <summary>
        /// Updated in place by EvaluateError, so the same object keeps receiving the error of each
        /// failed request.
        /// </summary>
        public ProfibusError LastError { get; private set; }
        public ProfibusError DispatcherError
        {
            get { return m_RequestDispatcher.DispatcherError; }
        }

        public ushort DefaultDatasetLength
        {
            get { return DEFAULT_DATASET_LENGTH; }
            set { DEFAULT_DATASET_LENGTH = value; }
        }

        #endregion

        /// <summary>
        /// Gets its dispatcher record through Step7RequestDispatcher.Create; LastError starts with
        /// the dispatcher's current error type, so a setup failure is visible before any request is
        /// sent.
        /// </summary>
        public ProfibusMaster(string commReference, string commServerProgId, int timeout)
        {
            ProfibusRequestDispatcherRercord rec;
            m_MasterReference = Step7RequestDispatcher.Create(commReference, commServerProgId, timeout, out rec);
            m_RequestDispatcher = rec.Dispatcher;
            m_TransactionIdCounter = rec.Counter;
            m_CommunicationRefference = rec.ConnectionReference;
            m_DeviceReference = commReference;
            LastError = new ProfibusError { ErrorType = m_RequestDispatcher.DispatcherError.ErrorType };
            DEFAULT_DATASET_LENGTH = 54;
        }

        /// <summary>
        /// Uses the device GUID as text for the record key and gets its dispatcher from
        /// S7DosRequestDispatcher.Create; LastError starts as a fresh error object.
        /// </summary>
        public ProfibusMaster(Guid deviceGuid, ProfibusConnectionType connectionType, int profibusAddress, ushort timeout)
        {
            ProfibusRequestDispatcherRercord rec;
            m_MasterReference = S7DosRequestDispatcher.Create(deviceGuid.ToString(), profibusAddress, timeout, out rec);
            m_RequestDispatcher = rec.Dispatcher;
            m_TransactionIdCounter = rec.Counter;
            m_CommunicationRefference = rec.ConnectionReference;
            m_DeviceReference = deviceGuid.ToString();
            LastError = new ProfibusError();
            DEFAULT_DATASET_LENGTH = 54;
        }

        void IDisposable.Dispose()
        {
            Close();
        }

        /// <summary>
        /// The shared dispatcher is closed only when this was the last reference number registered
        /// for the device reference.
        /// </summary>
        public void Close()
        {
            ProfibusRequestDispatcher.Delete(m_DeviceReference, m_MasterReference);
        }

        #region Modbus emulation

        #region ICommunicationMaster Members

        IModbusTransport ICommunicationMaster.Transport
        {
            get { throw new NotImplementedException(); }
        }

        int ICommunicationMaster.ResponseTimeout { get; set; }
        byte ICommunicationMaster.SlaveId { get; set; }

        bool ICommunicationMaster.IsStopped
        {
            get { return m_StopCommunication; }
        }

        /// <summary>
        /// Read and ProtectedRead share one reader, and all three plain write kinds share one
        /// writer; any request type not listed yields null.
        /// </summary>
        ICommandExecutor ICommunicationMaster.GetExecutor(RequestTypeEnum commandType, DeviceAction deviceAction, IEnumerable<IAddress> data)
        {
            switch (commandType)
            {
                case RequestTypeEnum.Read:
                case RequestTypeEnum.ProtectedRead:
                    return CreateReader(data);
                case RequestTypeEnum.ReadCom32:
                    return CreateReaderCom32(data);
                case RequestTypeEnum.Write:
                case RequestTypeEnum.SingleWrite:
                case RequestTypeEnum.ProtectedWrite:
                    return CreateWriter(data);
                case RequestTypeEnum.WriteCom32:
                    return CreateWriterCom32(data);
                case RequestTypeEnum.MeasuringValue:
                    return CreateMeasuringValueReader(data);
                default:
                    return null;
            }
        }

        void ICommunicationMaster.StopCommunication()
        {
            m_StopCommunication = true;
        }

        void ICommunicationMaster.ResumeCommunication()
        {
            m_StopCommunication = false;
        }

        /// <summary>
        /// Sends a combined request that writes fixed pre-request data and then reads dataset "255"
        /// on the slot. On success it returns three byte arrays: a fixed byte sequence, the device
        /// name, and the software and bootloader versions, both built from 27 values parsed from
        /// the response starting at offset 7.
        /// </summary>
        IModbusResponseWithData<IList<byte[]>> ICommunicationMaster.ReadDeviceIdentification(byte objectID, byte category)
        {
            if (m_StopCommunication)
                return new ProfibusResponse<IList<byte[]>>(CallStateEnum.StoppedByUser, ModbusExceptionEnum.Acknowledge);
            if (!m_RequestDispatcher.Connected)
                m_CommunicationRefference = m_RequestDispatcher.Open();

            // The first GetNextId result becomes the transaction id of the read, and the second
            // becomes the pre-transaction id of the write that goes with it.
            var req = new ProfibusFlexibleAccessRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(), m_TransactionIdCounter.GetNextId(), SLOT, "255", "0800FDE8");
            m_RequestDispatcher.BeginRequest(req);
            m_RequestDispatcher.EndRequest(req);
            string val = req.ResponseData;
            if (req.Success)
            {
                var returnValue = new List<byte[]>();
                ushort[] data = DataParser.ToUShortArray(val, 7, 27);
                // This entry is a constant and does not come from the device response.
                returnValue.Add(new byte[] { 0x45, 0x58, 0x41, 0x4d, 0x50, 0x4c, 0x45, 0x20, 0x41, 0x47 });
                returnValue.Add(DeviceIdentificationHelper.GetDeviceNameString(data));
                returnValue.Add(DeviceIdentificationHelper.GetSoftwareAndBootloaderVersion(data, new ushort[] { 0x5600, 0x0 }));
                return new ProfibusResponse<IList<byte[]>>(returnValue);
            }
            // On failure the error is kept in LastError and a response without data is returned.
            EvaluateError(req);
            return new ProfibusResponse<IList<byte[]>>();
        }

        IModbusResponseWithData<bool[]> ICommunicationMaster.ReadCoils(IAddress startAddress)
        {
            throw new NotImplementedException();
        }

        IModbusResponseWithData<bool[]> ICommunicationMaster.ReadDiscreteInputs(IAddress startAddress)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads the whole dataset named by startAddress.DataSet and returns only Count values
        /// starting at Offset. The dataset number is formatted with the invariant culture.
        /// </summary>
        IModbusResponseWithData<ushort[]> ICommunicationMaster.ReadHoldingRegisters(IAddress startAddress)
        {
            if (m_StopCommunication)
                return new ProfibusResponse<ushort[]>(CallStateEnum.StoppedByUser, ModbusExceptionEnum.Acknowledge);
            if (!m_RequestDispatcher.Connected)
                m_CommunicationRefference = m_RequestDispatcher.Open();

            var req = new ProfibusReadRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(), SLOT, startAddress.DataSet.ToString(CultureInfo.InvariantCulture));
            m_RequestDispatcher.BeginRequest(req);
            m_RequestDispatcher.EndRequest(req);
            if (!req.Success)
            {
                EvaluateError(req);
                return new ProfibusResponse<ushort[]>();
            }
            return new ProfibusResponse<ushort[]>(DataParser.ToUShortArray(req.ResponseData, startAddress.Offset, startAddress.Count));
        }

        public IModbusResponseWithData<ushort[]> ReadFileRecord(IAddress startAddress)
        {
            throw new NotImplementedException();
        }

        IModbusResponseWithData<ushort[]> ICommunicationMaster.ReadInputRegisters(IAddress startAddress)
        {
            throw new NotImplementedException();
        }

        IModbusResponseWithData<byte[]> ICommunicationMaster.ReadFile(SystemFileFileId fileId, Func<uint, uint, bool> callback)
        {
            throw new NotImplementedException();
        }

        IModbusResponseWithData<IEnumerable<byte[]>> ICommunicationMaster.ReadDataLog(DataLogId id, uint startOid, uint endOid, int slot, Func<byte[], double, bool> processRecord)
        {
            throw new NotImplementedException();
        }


        IModbusResponse ICommunicationMaster.WriteSingleCoil(IAddress address, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        IModbusResponse ICommunicationMaster.WriteSingleCoilNoResponse(IAddress address, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Single-register writes reuse the multi-register path, so one value is spliced into the
        /// dataset in the same way.
        /// </summary>
        IModbusResponse ICommunicationMaster.WriteSingleRegister(IAddress address, ActionCommand command)
        {
            return ((ICommunicationMaster)this).WriteMultipleRegisters(address, command);
        }

        IModbusResponse ICommunicationMaster.WriteSingleRegisterNoResponse(IAddress address, ActionCommand command)
        {
            return ((ICommunicationMaster)this).WriteMultipleRegistersNoResponse(address, command);
        }

        IModbusResponse ICommunicationMaster.WriteMultipleCoils(IAddress startAddress, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        IModbusResponse ICommunicationMaster.WriteMultipleCoilsNoResponse(IAddress startAddress, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Read-modify-write of one dataset: the current text is fetched unless the dataset is the
        /// write-only one, the command's values are spliced in at the address offset, and the full
        /// text is written back. For example, Offset 2 with values 0x0001 and 0x00FF replaces
        /// characters 8 to 15 with "000100ff".
        /// </summary>
        IModbusResponse ICommunicationMaster.WriteMultipleRegisters(IAddress startAddress, ActionCommand command)
        {
            if (m_StopCommunication)
                return new ProfibusResponse<ushort[]>(CallStateEnum.StoppedByUser, ModbusExceptionEnum.Acknowledge);
            if (!m_RequestDispatcher.Connected)
                m_CommunicationRefference = m_RequestDispatcher.Open();

            // Zero-filled base image, which is kept only for the write-only dataset.
            string originalContent = new string('0', DEFAULT_DATASET_LENGTH);

            if (startAddress.DataSet != WRITEONLY_DATASET)
            {
                var reqRead = new ProfibusReadRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(), SLOT, startAddress.DataSet.ToString(CultureInfo.InvariantCulture));
                m_RequestDispatcher.BeginRequest(reqRead);
                m_RequestDispatcher.EndRequest(reqRead);
                // A failed read ends the call before anything is spliced or written.
                if (!reqRead.Success)
                {
                    EvaluateError(reqRead);
                    return new ProfibusResponse<ushort[]>();
                }
                originalContent = reqRead.ResponseData;
            }

            var req = new ProfibusWriteRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(), SLOT, startAddress.DataSet.ToString(), GetWriteRequest(originalContent, new AddressCommandPair(startAddress, command)));
            m_RequestDispatcher.BeginRequest(req);
            m_RequestDispatcher.EndRequest(req);
            // Success is reported with null data, because a write returns no register values.
            if (req.Success)
                return new ProfibusResponse<ushort[]>((ushort[])null);
            else
            {
                EvaluateError(req);
                return new ProfibusResponse<ushort[]>();
            }
        }

        /// <summary>
        /// The NoResponse variant still waits for the write to complete, because it calls the same
        /// path.
        /// </summary>
        IModbusResponse ICommunicationMaster.WriteMultipleRegistersNoResponse(IAddress startAddress, ActionCommand command)
        {
            return ((ICommunicationMaster)this).WriteMultipleRegisters(startAddress, command);
        }

        IModbusResponse ICommunicationMaster.WriteFile(SystemFileFileId fileId, ActionCommand command, Func<uint, uint, bool> callback)
        {
            throw new NotImplementedException();
        }

        public IModbusResponse ReadWriteMultipleRegisters(IAddress writeAddress, IAddress readAddress, ushort[] datatoWrite)
        {
            throw new NotImplementedException();
        }

        IModbusResponseWithData<byte[]> ICommunicationMaster.ReportSlaveID()
        {
            throw new NotImplementedException();
        }

        #endregion

        #endregion Modbus emulation

        /// <summary>
        /// Writes several address and command pairs into the dataset of the first pair with a
        /// single write, then reads the dataset back and compares it with the expected values,
        /// repeating the write until they match or four writes have been made. An empty list makes
        /// First throw InvalidOperationException.
        /// </summary>
        public virtual IModbusResponse WriteDataSet(List<AddressCommandPair> addressCommandList)
        {
            if (m_StopCommunication)
                return new ProfibusResponse<ushort[]>(CallStateEnum.StoppedByUser, ModbusExceptionEnum.Acknowledge);
            if (!m_RequestDispatcher.Connected)
                m_CommunicationRefference = m_RequestDispatcher.Open();

            // The count is decremented before each retry decision, so after the fourth write the
            // values are not checked again.
            int remainingRepeatCount = 4;
            bool repeat;
            // Pause taken after each write; it grows on each retry.
            int sleepMiliSecondsBetween = 100;
            var originalContent = new string('0', DEFAULT_DATASET_LENGTH);

            // Only this address's dataset is read and written; the offsets of all other pairs are
            // applied to the same image.
            IAddress firstAddress = addressCommandList.First().Address;

            CallStateEnum state;
            if (firstAddress.DataSet != WRITEONLY_DATASET)
            {
                // If the dataset cannot be read, its call state is returned and nothing is
                // written.
                originalContent = ReadDataSet(firstAddress, out state);
                if (state != CallStateEnum.Finished)
                    return new ProfibusResponse<ushort[]>(state, ModbusExceptionEnum.Acknowledge);
            }

            // Pairs that share an offset are combined first, so each offset is spliced only once.
            var mergedAddresCommandList = CheckAndMergeAddresses(addressCommandList);
            foreach (var variable in mergedAddresCommandList)
                originalContent = GetWriteRequest(originalContent, variable);
            ProfibusWriteRequest req = new ProfibusWriteRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(), SLOT, firstAddress.DataSet.ToString(), originalContent);
            state = CallStateEnum.Finished;
            // WaitTimeAfterWrite is static and shared. It is saved here, set to each new pause
            // during retries, and restored after the loop.
            int previousWaitTimeAfterWrite = Step7RequestDispatcher.WaitTimeAfterWrite;
            do
            {
                m_RequestDispatcher.BeginRequest(req);
                m_RequestDispatcher.EndRequest(req);
                Thread.Sleep(sleepMiliSecondsBetween);
                // Trace: after write 1 the count is 3, and a failed check sets the pause to 200
                // ms; after write 2 it is 2 and the pause is 400 ms; after write 3 it is 1 and the
                // pause is 12000 ms; after write 4 it is 0, so the expression short-circuits and
                // CheckValues is not called. The write-only dataset also short-circuits before
                // CheckValues, which leaves state at Finished.
                repeat = (--remainingRepeatCount) > 0 && firstAddress.DataSet != WRITEONLY_DATASET && !CheckValues(addressCommandList, out state);
                if (repeat)
                {
                    if (remainingRepeatCount == 3)
                        sleepMiliSecondsBetween = 200;
                    else if (remainingRepeatCount == 2)
                        sleepMiliSecondsBetween = 400;
                    else if (remainingRepeatCount == 1)
                        sleepMiliSecondsBetween = 12000;
                    Step7RequestDispatcher.WaitTimeAfterWrite = sleepMiliSecondsBetween;
                }
            } while (repeat && state == CallStateEnum.Finished);
            Step7RequestDispatcher.WaitTimeAfterWrite = previousWaitTimeAfterWrite;
            // The outcome comes from the Success of the last write request; the read-back
            // comparison only decides whether to retry.
            if (req.Success)
                return new ProfibusResponse<ushort[]>((ushort[])null);
            else
            {
                EvaluateError(req);
                // The state is Finished unless a read-back read failed, in which case that read's
                // state is passed on.
                return new ProfibusResponse<ushort[]>(state, ModbusExceptionEnum.Acknowledge);
            }
        }

        /// <summary>
        /// Returns the dataset's raw response text, or "" when stopped or on failure. callState is
        /// StoppedByUser, NetworkBroken or Finished respectively. The method does not check
        /// Connected, so callers that need the connection open it first.
        /// </summary>
        public string ReadDataSet(IAddress address, out CallStateEnum callState)
        {
            callState = CallStateEnum.NetworkBroken;
            if (m_StopCommunication)
            {
                callState = CallStateEnum.StoppedByUser;
                return "";
            }
            var req = new ProfibusReadRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(), SLOT, address.DataSet.ToString());
            m_RequestDispatcher.BeginRequest(req);
            m_RequestDispatcher.EndRequest(req);
            if (req.Success)
            {
                callState = CallStateEnum.Finished;
                return req.ResponseData;
            }
            EvaluateError(req);
            return "";
        }

        /// <summary>
        /// Opens the connection if needed, then reads only the first address's dataset. An empty
        /// list makes the indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public string ReadDataSets(List<IAddress> addressList, out CallStateEnum callState)
        {
            if (!m_RequestDispatcher.Connected)
                m_CommunicationRefference = m_RequestDispatcher.Open();
            return ReadDataSet(addressList[0], out callState);
        }

        /// <summary>
        /// The executor factories are virtual so derived masters can supply their own executors;
        /// each executor receives this master and the addresses.
        /// </summary>
        protected virtual ICommandExecutor CreateWriter(IEnumerable<IAddress> data)
        {
            return new ProfibusWriteExecutor(this, data);
        }

        protected virtual ICommandExecutor CreateReader(IEnumerable<IAddress> data)
        {
            return new ProfibusReadExecutor(this, data);
        }

        protected virtual ICommandExecutor CreateReaderCom32(IEnumerable<IAddress> data)
        {
            return new ProfibusReadExecutorCom32(this, data);
        }

        protected virtual ICommandExecutor CreateWriterCom32(IEnumerable<IAddress> data)
        {
            throw new NotImplementedException();
        }

        protected virtual ICommandExecutorWithReturnValues CreateMeasuringValueReader(IEnumerable<IAddress> data)
        {
            return new ProfibusReadMeasuringValueExecutor(this, data);
        }

        /// <summary>
        /// Each register takes four hex characters, so Offset and value count are multiplied by 4
        /// to find the span to replace. Example: with "0000111122223333", Offset 1 and values
        /// {0xABCD}, the result is "0000abcd22223333". The hex is lowercase because of "x4". The
        /// text must hold at least (Offset + count) * 4 characters, or Substring throws.
        /// </summary>
        protected string GetWriteRequest(string originalDataSet, AddressCommandPair addressCommand)
        {
            ushort[] componentToWrite = addressCommand.Command.ToUShorts();
            string datasetToWrite = "";
            for (int i = 0; i < componentToWrite.Length; i++)
                datasetToWrite += componentToWrite[i].ToString("x4");
            return originalDataSet.Substring(0, (int)addressCommand.Address.Offset * 4) + datasetToWrite + originalDataSet.Substring(((int)(addressCommand.Address.Offset) + componentToWrite.Length) * 4);
        }

        /// <summary>
        /// Keeps the first pair seen for each offset, in the order first met; a later pair with the
        /// same offset has its command passed to Merge on the kept pair's command instead of being
        /// added.
        /// </summary>
        protected List<AddressCommandPair> CheckAndMergeAddresses(List<AddressCommandPair> addressCommandList)
        {
            var newList = new List<AddressCommandPair>();
            foreach (var pair in addressCommandList)
            {
                if (newList.Count(x => x.Address.Offset == pair.Address.Offset) == 0)
                    newList.Add(pair);
                else
                    newList.FirstOrDefault(x => x.Address.Offset == pair.Address.Offset).Command.Merge(pair.Command);
            }

            return newList;
        }

        /// <summary>
        /// Reads the first pair's dataset once and checks every pair against it. It returns false
        /// on a failed read, with callState showing why, or at the first mismatch.
        /// </summary>
        private bool CheckValues(List<AddressCommandPair> addressCommandPairs, out CallStateEnum callState)
        {
            var dataSetContent = ReadDataSet(addressCommandPairs.FirstOrDefault().Address, out callState);
            if (callState != CallStateEnum.Finished)
                return false;
            foreach (var pair in addressCommandPairs)
            {
                if (!CheckValue(pair, dataSetContent))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Parses Count values from the read text at the pair's offset and lets the address compare
        /// them with what it expects.
        /// </summary>
        private bool CheckValue(AddressCommandPair addressCommandPair, string dataSetContent)
        {
            var data = DataParser.ToUShortArray(dataSetContent, addressCommandPair.Address.Offset, addressCommandPair.Address.Count);
            return addressCommandPair.Address.CompareTo(data);
        }

        /// <summary>
        /// Copies the fields into the existing LastError object rather than replacing it, so anyone
        /// holding that object sees the latest error.
        /// </summary>
        protected void EvaluateError(ProfibusRequest request)
        {
            LastError.CommunicationError = request.LastError.CommunicationError;
            LastError.ErrorType = request.LastError.ErrorType;
            LastError.ErrorCode = request.LastError.ErrorCode;
        }
    }
}
