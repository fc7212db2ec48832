/*
 * Implements a Profibus master for the flexible-access protocol, where register reads, register
 * writes and data-log reads are encoded as hexadecimal strings and sent as dataset requests
 * through the inherited request dispatcher. Nearly every operation follows the same order: return
 * StoppedByUser if communication was stopped, open the dispatcher if it is not connected and store
 * the returned reference in the shared m_CommunicationRefference field, optionally send a
 * pre-selector write, then send the main request with BeginRequest and EndRequest. Failed requests
 * go through EvaluateError and yield a default response. Dataset writes can be verified by reading
 * the registers back and rewriting until the values match. The executor factories at the end pass
 * this master to flexible-access executors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Profibus;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Protocols.FlexibleAccess
{
    /// <summary>
    /// The dispatcher, the transaction id counter, the stop flag and the communication reference
    /// are inherited and shared by all methods here, so a connection opened by one call is reused
    /// by the next.
    /// </summary>
    public class FlexibleAccessMaster : ProfibusMaster, ICommunicationMaster, ICustomMaster
    {
        #region Constants

        /// <summary>
        /// Dataset numbers are passed as strings in the dataset argument of each request: 47
        /// carries every register read and 48 carries pre-selector writes and register writes.
        /// </summary>
        protected const String DATASET_TO_READ  = "47";
        protected const String DATASET_TO_WRITE = "48";
        protected const String DATASET_TO_READ_DATA_LOG = "207"; // 0xcf

        //Input Parameters für DATE_TO_READ_DATA_LOG
        protected const String DATA_IDENTIFIER               = "00";
        /// <summary>
        /// First two hex characters of a load-profile data-log request, placed ahead of the
        /// caller's data identifier.
        /// </summary>
        protected const String LOAD_PROFILE_DATA_LOG_IDENTIFIER        = "00";
        /// <summary>
        /// First two hex characters of both daily-work-counter request builders.
        /// </summary>
        protected const String DAILY_WORK_COUNTERS_LOG_IDENTIFIER      = "02";

        //Data identifier fuer DAILY_WORK_COUNTERS_LOG_IDENTIFIER
        protected const String DATA_IDENTIFIER_0X00               = "00";
        /// <summary>
        /// Selects the daily-work-counter variant that takes a start id and a number of entries,
        /// while 0x00 selects the variant with a start id and an end id.
        /// </summary>
        protected const String DATA_IDENTIFIER_0X10               = "10";

        #endregion

        public FlexibleAccessMaster(String commReference, String commServerProgId, Int32 timeout) : base(commReference, commServerProgId, timeout) { }
        public FlexibleAccessMaster(Guid deviceGuid, ProfibusConnectionType connectionType, Int32 profibusAddress, UInt16 timeout) : base(deviceGuid, connectionType, profibusAddress, timeout) { }

        #region ICommunicationMaster Members

        /// <summary>
        /// Reads 27 registers starting at 64002 and returns a four-entry list: an empty array, the
        /// device name bytes, the version bytes and another empty array. Consumers index into this
        /// list, so the positions must stay fixed.
        /// </summary>
        IModbusResponseWithData<IList<Byte[]>> ICommunicationMaster.ReadDeviceIdentification(Byte objectID, Byte category)
        {
            if (m_StopCommunication)
            {
                return new ProfibusResponse<IList<Byte[]>>(CallStateEnum.StoppedByUser, (ModbusExceptionEnum)0);
            }

            // Goes through ReadHoldingRegisters, so the connection is opened and any pre-selector
            // is handled there as well.
            IModbusResponseWithData<UInt16[]> responseData = ((ICommunicationMaster)this).ReadHoldingRegisters(new Address(64002, 27));
            // Im Flexible Access Protokoll haben wir nur an dieser Stelle 27 Words angelegt um die ACCU Headerinformationen
            // zu uebertragen.

            if (responseData.CallState != CallStateEnum.Finished)
            {
                // Any call state other than Finished, including StoppedByUser, ends here with a
                // default response and no identification data.
                return new ProfibusResponse<IList<Byte[]>>();
            }

            Byte[] m_DeviceName;
            Byte[] m_DeviceVersion;

            m_DeviceName = DeviceIdentificationHelper.GetDeviceNameString(responseData.Result);
            // An empty array is passed as the second argument, so only the header registers read
            // above feed the version bytes.
            m_DeviceVersion = DeviceIdentificationHelper.GetSoftwareAndBootloaderVersion(responseData.Result, new ushort[0]);

            List<Byte[]> returnList = new List<Byte[]>();
            returnList.Add(new Byte[0]);
            returnList.Add(m_DeviceName);
            returnList.Add(m_DeviceVersion);
            returnList.Add(new Byte[0]);

            return new ProfibusResponse<IList<Byte[]>>(returnList);
        }

        /// <summary>
        /// Reads Count registers starting at RegisterAddress. The payload is built by
        /// GetWriteRequest(IAddress), and the returned hex string is converted to words using the
        /// address's Offset and Count.
        /// </summary>
        IModbusResponseWithData<UInt16[]> ICommunicationMaster.ReadHoldingRegisters(IAddress startAddress)
        {
            if (m_StopCommunication)
            {
                return new ProfibusResponse<UInt16[]>(CallStateEnum.StoppedByUser, (ModbusExceptionEnum)0);
            }

            // The connection is opened lazily. A null or empty reference means opening failed, and
            // the default response is returned without sending anything.
            if (m_RequestDispatcher.Connected == false)
            {
                m_CommunicationRefference = m_RequestDispatcher.Open();
                if (String.IsNullOrEmpty(m_CommunicationRefference))
                {
                    return new ProfibusResponse<UInt16[]>();
                }

                // Only this method resets the dispatcher error after a successful open. The other
                // methods leave any earlier error state in place.
                DispatcherError.ErrorType = ProfibusErrorType.NoError;
            }

            // Nur VOR jedem Request ein Pre-Write machen, wenn eine PresetSelectorAddresse angegeben wurde.
            if (startAddress.PreSelectorAddress != UInt16.MaxValue && startAddress.PreSelectorAddress != 0)
            {
                // The pre-selector write is sent only when PreSelectorAddress is neither 0 nor
                // UInt16.MaxValue. It is completed before the read, and the read is skipped if the
                // write fails.
                ProfibusWriteRequest writeRequest = new ProfibusWriteRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(), "1", DATASET_TO_WRITE, GetPreWriteRequest(startAddress));
                m_RequestDispatcher.BeginRequest(writeRequest);
                m_RequestDispatcher.EndRequest(writeRequest);

                if (writeRequest.Success == false)
                {
                    EvaluateError(writeRequest);
                    return new ProfibusResponse<UInt16[]>();
                }
            }

            // A flexible-access request consumes two transaction ids from the shared counter. A
            // plain write request consumes one.
            ProfibusFlexibleAccessRequest request = new ProfibusFlexibleAccessRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(), m_TransactionIdCounter.GetNextId(), "1", DATASET_TO_READ, GetWriteRequest(startAddress));

            m_RequestDispatcher.BeginRequest(request);
            m_RequestDispatcher.EndRequest(request);

            // Unlike the other readers, this one also treats a null ResponseData as a failure,
            // because the parser below needs the string.
            if (request.Success == false || request.ResponseData == null)
            {
                EvaluateError(request);
                return new ProfibusResponse<UInt16[]>();
            }

            return new ProfibusResponse<UInt16[]>(DataParser.ToUShortArray(request.ResponseData, startAddress.Offset, startAddress.Count));
        }

        IModbusResponseWithData<Byte[]> ICommunicationMaster.ReadFile(SystemFileFileId fileId, Func<UInt32, UInt32, Boolean> callback)
        {
            return new ProfibusResponse<Byte[]>(CallStateEnum.Finished, (ModbusExceptionEnum)0);
        }

        /// <summary>
        /// Only BeginRequest is called, so the request's outcome is never checked. The returned
        /// response reports success with null data whatever happens on the bus.
        /// </summary>
        IModbusResponse ICommunicationMaster.WriteSingleRegisterNoResponse(IAddress address, ActionCommand command)
        {
            if (m_StopCommunication)
            {
                return new ProfibusResponse<UInt16[]>(CallStateEnum.StoppedByUser, (ModbusExceptionEnum)0);
            }

            if (m_RequestDispatcher.Connected == false)
            {
                m_CommunicationRefference = m_RequestDispatcher.Open();
                if (String.IsNullOrEmpty(m_CommunicationRefference))
                {
                    return new ProfibusResponse<UInt16[]>();
                }
            }
            ProfibusWriteRequest request = new ProfibusWriteRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(), "1", DATASET_TO_WRITE, GetWriteRequest(address, command));

            m_RequestDispatcher.BeginRequest(request);
            return new ProfibusResponse<UInt16[]>((UInt16[])null);
        }

        /// <summary>
        /// Same as WriteSingleRegisterNoResponse, with the same payload builder, because the
        /// command determines how many registers are written.
        /// </summary>
        IModbusResponse ICommunicationMaster.WriteMultipleRegistersNoResponse(IAddress startAddress, ActionCommand command)
        {
            if (m_StopCommunication)
            {
                return new ProfibusResponse<UInt16[]>(CallStateEnum.StoppedByUser, (ModbusExceptionEnum)0);
            }

            if (m_RequestDispatcher.Connected == false)
            {
                m_CommunicationRefference = m_RequestDispatcher.Open();
                if (String.IsNullOrEmpty(m_CommunicationRefference))
                {
                    return new ProfibusResponse<UInt16[]>();
                }
            }

            ProfibusWriteRequest request = new ProfibusWriteRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(), "1", DATASET_TO_WRITE, GetWriteRequest(startAddress, command));

            m_RequestDispatcher.BeginRequest(request);
            return new ProfibusResponse<UInt16[]>((UInt16[])null);
        }

        #endregion

        #region ICustomMaster Members
        /// <summary>
        /// Builds a dataset-207 request. Example: objectId 0x1234, numberOfRecords 5,
        /// dataIdentifier 1 gives "00" + "01" + "00001234" + "05" = "00010000123405".
        /// </summary>
        IModbusResponseWithData<IList<Byte[]>> ICustomMaster.ReadLoadProfileMemory(UInt32 objectId, Byte numberOfRecords, Byte dataIdentifier)
        {
            if (m_StopCommunication)
            {
                return new ProfibusResponse<IList<Byte[]>>(CallStateEnum.StoppedByUser, (ModbusExceptionEnum)0);
            }

            if (m_RequestDispatcher.Connected == false)
            {
                m_CommunicationRefference = m_RequestDispatcher.Open();
                if (String.IsNullOrEmpty(m_CommunicationRefference))
                {
                    return new ProfibusResponse<IList<Byte[]>>();
                }
            }

            ProfibusFlexibleAccessRequest request = new ProfibusFlexibleAccessRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(), m_TransactionIdCounter.GetNextId(), "1", DATASET_TO_READ_DATA_LOG,
                GetWriteRequest(LOAD_PROFILE_DATA_LOG_IDENTIFIER, dataIdentifier.ToString("x2"), objectId, numberOfRecords));

            m_RequestDispatcher.BeginRequest(request);
            m_RequestDispatcher.EndRequest(request);
            // ResponseData is not checked for null here, unlike ReadHoldingRegisters.
            if (request.Success == false)
            {
                EvaluateError(request);
                return new ProfibusResponse<IList<Byte[]>>();
            }

            return new ProfibusResponse<IList<Byte[]>>(DataParser.ToByteListArrayFromOIDString(request.ResponseData));
        }

        #endregion

        /// <summary>
        /// The blocking variant of WriteMultipleRegistersNoResponse. It completes the request and
        /// reports failure through EvaluateError.
        /// </summary>
        public virtual IModbusResponse WriteMultipleRegisters(IAddress startAddress, ActionCommand command)
        {
            if (m_StopCommunication)
            {
                return new ProfibusResponse<UInt16[]>(CallStateEnum.StoppedByUser, (ModbusExceptionEnum)0);
            }

            if (m_RequestDispatcher.Connected == false)
            {
                m_CommunicationRefference = m_RequestDispatcher.Open();
                if (String.IsNullOrEmpty(m_CommunicationRefference))
                {
                    return new ProfibusResponse<UInt16[]>();
                }
            }
            ProfibusWriteRequest request = new ProfibusWriteRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(), "1", DATASET_TO_WRITE, GetWriteRequest(startAddress, command));

            m_RequestDispatcher.BeginRequest(request);
            m_RequestDispatcher.EndRequest(request);

            if (request.Success == false)
            {
                EvaluateError(request);
                return new ProfibusResponse<UInt16[]>();
            }

            return new ProfibusResponse<UInt16[]>((UInt16[])null);
        }

        /// <summary>
        /// Reads several address blocks in one dataset-47 request and returns the raw hex response
        /// unparsed, with the outcome reported through callState.
        /// </summary>
        public String ReadDataSet(IList<IAddress> addresses, out CallStateEnum callState)
        {
            // NetworkBroken is the default, so a failed open or a failed request both report it.
            // Only an early stop reports StoppedByUser, and only full success reports Finished.
            callState = CallStateEnum.NetworkBroken;

            if (m_StopCommunication)
            {
                callState = CallStateEnum.StoppedByUser;
                return "";
            }

            if (m_RequestDispatcher.Connected == false)
            {
                m_CommunicationRefference = m_RequestDispatcher.Open();
                if (String.IsNullOrEmpty(m_CommunicationRefference))
                {
                    return "";
                }
            }

            // Nur VOR jedem Request ein Pre-Write machen, wenn eine PresetSelectorAddresse angegeben wurde.
            IAddress firstAddress = addresses.First();

            // Only the first address's pre-selector is written, so every address in the list must
            // share it. addresses.First() throws on an empty list, so at least one address is
            // required.
            if (firstAddress.PreSelectorAddress != UInt16.MaxValue && firstAddress.PreSelectorAddress != 0)
            {
                ProfibusWriteRequest writeRequest = new ProfibusWriteRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(), "1", DATASET_TO_WRITE, GetPreWriteRequest(firstAddress));
                m_RequestDispatcher.BeginRequest(writeRequest);
                m_RequestDispatcher.EndRequest(writeRequest);

                if (writeRequest.Success == false)
                {
                    EvaluateError(writeRequest);
                    return "";
                }
            }

            // The payload concatenates eight hex characters per address (start minus one, then
            // count), all in a single request.
            ProfibusFlexibleAccessRequest request = new ProfibusFlexibleAccessRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(), m_TransactionIdCounter.GetNextId(), "1", DATASET_TO_READ, GetWriteRequestForRead(addresses));

            m_RequestDispatcher.BeginRequest(request);
            m_RequestDispatcher.EndRequest(request);

            if (request.Success == false)
            {
                EvaluateError(request);
                return "";
            }

            callState = CallStateEnum.Finished;

            return request.ResponseData;
        }

        /// <summary>
        /// Defaults to verifying the written values by read-back.
        /// </summary>
        public IModbusResponse WriteDataset(IList<AddressCommandPair> addressCommandPairs)
        {
            return WriteDataset(addressCommandPairs, true);
        }

        /// <summary>
        /// Sends all address/command pairs in one dataset-48 write. With checkAfterWrite the loop
        /// rewrites until CheckValues confirms every value. Without it, one write is sent and
        /// Finished is returned.
        /// </summary>
        public virtual IModbusResponse WriteDataset(IList<AddressCommandPair> addressCommandPairs, Boolean checkAfterWrite)
        {
            if (m_StopCommunication)
            {
                return new ProfibusResponse<UInt16[]>(CallStateEnum.StoppedByUser, (ModbusExceptionEnum)0);
            }

            if (m_RequestDispatcher.Connected == false)
            {
                m_CommunicationRefference = m_RequestDispatcher.Open();
                if (String.IsNullOrEmpty(m_CommunicationRefference))
                {
                    return new ProfibusResponse<UInt16[]>();
                }
            }

            // The same request object is resent on every retry, so the payload and transaction id
            // stay the same across attempts.
            ProfibusWriteRequest request = new ProfibusWriteRequest(m_CommunicationRefference, m_TransactionIdCounter.GetNextId(), "1", DATASET_TO_WRITE, GetWriteRequestForWrite(addressCommandPairs));

            Boolean tryAgain = false;
            Int32 numberOfTries = 20;
            CallStateEnum callState = CallStateEnum.Finished;

            do
            {
                m_RequestDispatcher.BeginRequest(request);
                m_RequestDispatcher.EndRequest(request);

                if (request.Success == false)
                {
                    EvaluateError(request);
                    return new ProfibusResponse<UInt16[]>();
                }

                if (checkAfterWrite)
                {

                    // The counter is decremented before the test, so at most 19 read-back checks
                    // run. The 20th write is sent unchecked and the call then reports the write as
                    // rejected, since the values never matched.
                    if ((numberOfTries = --numberOfTries) > 0)
                    {
                        // CheckValues also sets callState. If a read-back fails, the loop
                        // condition ends the loop and that state is returned instead of retrying.
                        tryAgain = !CheckValues(addressCommandPairs, out callState);
                    }
                    else
                    {
                        tryAgain = false;
                        return new ProfibusResponse<UInt16[]>(CallStateEnum.WriteRejected, (ModbusExceptionEnum)0);
                    }
                }
            } while (tryAgain && callState == CallStateEnum.Finished);

            // Reached after a verified write (Finished), after a failed read-back (its call
            // state), or after one unverified write (Finished).
            return new ProfibusResponse<UInt16[]>(callState, (ModbusExceptionEnum)0);
        }


        // Diese Methode wird nur beim S7DosRequestDispatcher benötigt.
        // Der Profibus Spy ruft ein S7Dos-Close auf. Mit dieser Methode kann die CRP Verbindung geschlossen werden (und wieder aufgebaut werden um mit CEA weiter zu reden)
        public void CloseS7DosCommunication()
        {
            // Dispatchers of any other type are left untouched.
            if (m_RequestDispatcher is S7DosRequestDispatcher)
            {
                (m_RequestDispatcher as S7DosRequestDispatcher).CloseConnection();
            }
        }

        /// <summary>
        /// Waits the configured flexible-access delay, then reads each pair's address back through
        /// ReadHoldingRegisters, which may send a pre-selector write first. It stops at the first
        /// failed read or mismatch, and an empty list counts as matching.
        /// </summary>
        private Boolean CheckValues(IList<AddressCommandPair> addressCommandPairs, out CallStateEnum callState)
        {
            callState = CallStateEnum.Finished;

            Thread.Sleep(KernelSettings.Default.CommunicationDelayForFlexibleAccess);

            foreach (AddressCommandPair addressCommandPair in addressCommandPairs)
            {
                IModbusResponseWithData<UInt16[]> response = ((ICommunicationMaster)this).ReadHoldingRegisters(addressCommandPair.Address);

                // The last read's state is always copied out, so the caller can tell a failed read
                // (not Finished) from a mismatch (Finished but false).
                callState = response.CallState;

                if (callState != CallStateEnum.Finished)
                {
                    return false;
                }

                UInt16[] actualValue = response.Result;

                // Matching is decided by the address object's own CompareTo against the words just
                // read.
                if (!addressCommandPair.Address.CompareTo(actualValue))
                {
                    return false;
                }
            }

            return true;
        }

        #region building write requests

        /// <summary>
        /// Read payload. Example: RegisterAddress 100 and Count 2 give 99 = 0x63, so "0063" +
        /// "0002" = "00630002".
        /// </summary>
        protected virtual String GetWriteRequest(IAddress address)
        {
            return ((address.RegisterAddress) - 1).ToString("x4") +  // Startaddress
                   address.Count.ToString("x4");
        }

        /// <summary>
        /// Write payload. The register count comes from the command's word count, not from
        /// address.Count. Example: address 100 and command words {1, 0x20} give "0063" + "0002" +
        /// "0001" + "0020".
        /// </summary>
        protected virtual String GetWriteRequest(IAddress address, ActionCommand command)
        {
            UInt16[] data = command.ToUShorts();

            String registerStartAddress = ((address.RegisterAddress) - 1).ToString("x4");
            String numberOfRegs = data.Length.ToString("x4");
            String actionInputData = registerStartAddress + numberOfRegs;

            for (Int32 index = 0; index < data.Length; index++)
            {
                String actionCommandData = data[index].ToString("x4");
                actionInputData += actionCommandData;
            }
            return actionInputData;
        }

        /// <summary>
        /// Fields are concatenated without separators, so each field's width (2, 2, 8 and 2 hex
        /// characters) defines its position for the device.
        /// </summary>
        protected virtual String GetWriteRequest(String dataLogIdentifier, String dataIdentifier, UInt32 objectId, Byte numberOfRecords)
        {
            StringBuilder commandId = new StringBuilder();

            commandId.Append(dataLogIdentifier);
            commandId.Append(dataIdentifier);
            commandId.Append(objectId.ToString("x8"));
            commandId.Append(numberOfRecords.ToString("x2"));

            return commandId.ToString();
        }

        /// <summary>
        /// Example: dataID 3, start 1, end 0x10 give "02" + "00" + "03" + "000001" + "000010".
        /// Format widths are minimums, so a larger value produces a longer field and shifts every
        /// field after it.
        /// </summary>
        protected virtual String GetWriteRequest(UInt64 dataID, UInt64 tarifStartID, UInt64 tarifEndIDr)
        {
            StringBuilder commandId = new StringBuilder();

            commandId.Append(DAILY_WORK_COUNTERS_LOG_IDENTIFIER);
            commandId.Append(DATA_IDENTIFIER_0X00);
            commandId.Append(dataID.ToString("x2"));
            commandId.Append(tarifStartID.ToString("x6"));
            commandId.Append(tarifEndIDr.ToString("x6"));

            return commandId.ToString();
        }

        /// <summary>
        /// Example: dataID 3, start 1, 4 entries give "02" + "10" + "03" + "000001" + "04".
        /// </summary>
        protected virtual String GetWriteRequest(UInt64 dataID, UInt64 tarifStartID, Int32 numberOfEntries)
        {
            StringBuilder commandId = new StringBuilder();

            commandId.Append(DAILY_WORK_COUNTERS_LOG_IDENTIFIER);
            commandId.Append(DATA_IDENTIFIER_0X10);
            commandId.Append(dataID.ToString("x2"));
            commandId.Append(tarifStartID.ToString("x6"));
            commandId.Append(numberOfEntries.ToString("x2"));

            return commandId.ToString();
        }

        /// <summary>
        /// Unlike the register builders, the pre-selector address is sent as given, without
        /// subtracting one. Example: address 0x0200 and id 3 give "0200" + "0001" + "0003".
        /// </summary>
        protected virtual String GetPreWriteRequest(IAddress address)
        {
            String preSelectorAddressCommand = address.PreSelectorAddress.ToString("x4") +  // PreSelector-Registeradresse
                   "0001" + // Anzahl der Register (ist immer 1)
                        address.PreSelectorId.ToString("x4"); // Wert des PreSelectors

            return preSelectorAddressCommand;
        }

        /// <summary>
        /// Concatenates the write payload of each pair in list order. An empty list yields an empty
        /// payload.
        /// </summary>
        protected String GetWriteRequestForWrite(IList<AddressCommandPair> addressCommandPairs)
        {
            String commandId = "";

            foreach (AddressCommandPair addressCommandPair in addressCommandPairs)
            {
                commandId += GetWriteRequest(addressCommandPair.Address, addressCommandPair.Command);
            }

            return commandId;
        }

        /// <summary>
        /// Concatenates one read payload per address in list order. This is the payload that
        /// ReadDataSet sends.
        /// </summary>
        private String GetWriteRequestForRead(IList<IAddress> addresses)
        {
            String commandId = "";

            foreach (IAddress address in addresses)
            {
                commandId += GetWriteRequest(address);
            }

            return commandId;
        }
        #endregion


        /// <summary>
        /// Each factory gives its executor this master instance, so executors use the same
        /// connection, stop flag and transaction counter as the direct calls above.
        /// </summary>
        protected override ICommandExecutor CreateWriter(IEnumerable<IAddress> data)
        {
            return new FlexibleAccessWriteExecutor(this, data);
        }

        protected override ICommandExecutorWithReturnValues CreateMeasuringValueReader(IEnumerable<IAddress> data)
        {
            return new FlexibleAccessMeasuringValuesExecutor(this, data);
        }

        protected override ICommandExecutor CreateReader(IEnumerable<IAddress> data)
        {
            return new FlexibleAccessReadExecutor(this, data);
        }

        protected override ICommandExecutor CreateReaderCom32(IEnumerable<IAddress> data)
        {
            return new FlexibleAccessReadExecutorCom32(this, data);
        }
    }
}
