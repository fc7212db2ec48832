/*
 * Acts as the client end of a Profibus master whose work runs in a separate helper executable. On
 * first use, the server property starts that process, which is shared by every instance through a
 * static field, and opens a duplex named-pipe channel to it. Each master call is then forwarded
 * over that channel under m_Lock. GetExecutor records the request's addresses and type.
 * ExecutorStep runs one step remotely and then either copies the read values into the device
 * properties or reads the written values back, repeating the write until they match. A faulted or
 * closed channel turns most queries into neutral results, and Dispose caches the final call state
 * before closing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Protocols.Profibus;
using Siemens.Automation.PMC.Protocols.Step7;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Protocols.Com32
{
    /// <summary>
    /// Reentrant mode lets the helper call DataLogProcessRecord back on this object while an
    /// outgoing call such as ReadDataLog is still waiting for its reply.
    /// </summary>
    [ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Reentrant)]
    public class CommunicationMasterStep7PcfgClient : IProfibusMaster, ICommunicationMaster, IDisposable, ICommunicationMasterStep7Com32CallBack
    {
        /// <summary>
        /// Writes whose first address lies in this data set are not read back for checking in
        /// ExecutePostStepAction.
        /// </summary>
        private const ushort WRITEONLY_DATASET = 0x5D;
        /// <summary>
        /// One helper process per application domain, shared by all instances, guarded by
        /// s_ProcessLock and started lazily by the CommunicationMasterStep7Com32Server getter.
        /// </summary>
        private static Process s_CommunicationMasterStep7Com32ServerExecutable;
        private static readonly object s_ProcessLock = new object();
        private readonly string m_ProfibusMasterTypeName;
        private readonly string m_DeviceReference;
        private readonly string m_CommServerProgId;
        private readonly int m_Timeout;
        private readonly int m_SlaveAddress;
        /// <summary>
        /// The duplex channel to the helper. It is null before the first connect and again after
        /// Dispose, and a null channel counts as neither faulted nor closed.
        /// </summary>
        private ICommunicationMasterStep7Com32 m_CommunicationMasterStep7Com32Server;
        /// <summary>
        /// Set by ExecutePostStepAction when the read-back still fails after all retries, and
        /// cleared by GetExecutor for the next request.
        /// </summary>
        private bool m_WriteRejected;

        public CommunicationMasterStep7PcfgClient(string profibusMasterTypeName, string deviceReference, string commServerProgId, int timeout, int slaveAddress)
        {
            m_ProfibusMasterTypeName = profibusMasterTypeName;
            m_DeviceReference = deviceReference;
            m_CommServerProgId = commServerProgId;
            m_Timeout = timeout;
            m_SlaveAddress = slaveAddress;
        }

        private bool IsFaulted
        {
            get
            {
                return m_CommunicationMasterStep7Com32Server != null &&
                       ((ICommunicationObject)m_CommunicationMasterStep7Com32Server).State == CommunicationState.Faulted;
            }
        }
        private bool IsClosed
        {
            get
            {
                return m_CommunicationMasterStep7Com32Server != null &&
                       (((ICommunicationObject)m_CommunicationMasterStep7Com32Server).State == CommunicationState.Closing ||
                        ((ICommunicationObject)m_CommunicationMasterStep7Com32Server).State == CommunicationState.Closed);

            }
        }
        /// <summary>
        /// A new NoConnection error object is built on each read and returned in place of the
        /// server's errors once the channel is faulted or closed.
        /// </summary>
        private ProfibusError FaultedError
        {
            get
            {
                return new ProfibusError
                {
                    CommunicationError = ProfibusCommunicationErrorType.NoConnection,
                    ErrorType = ProfibusErrorType.CommunicationError,
                    ErrorCode = ""
                };
            }
        }

        public int ExecutorNumberOfSteps
        {
            get
            {
                lock (m_Lock)
                {
                    // Going through the property rather than the field connects first when no
                    // channel exists yet. A faulted or closed channel reports zero steps.
                    return IsFaulted || IsClosed ? 0 : CommunicationMasterStep7Com32Server.ExecutorNumberOfSteps;
                }
            }
        }

        public CallStateEnum ExecutorCallStateEnumResult
        {
            get
            {
                lock (m_Lock)
                {
                    // Written values that never read back the same report the write as rejected.
                    if (m_WriteRejected)
                    {
                        return CallStateEnum.WriteRejected;
                    }

                    // After Dispose the field is null, so the state that Dispose cached in
                    // m_Result is returned without contacting the helper.
                    if (m_CommunicationMasterStep7Com32Server == null)
                    {
                        return m_Result;
                    }

                    // A faulted or closed channel reports Finished rather than querying the broken
                    // channel.
                    return IsFaulted || IsClosed ? CallStateEnum.Finished : CommunicationMasterStep7Com32Server.ExecutorCallStateEnumResult;
                }
            }
        }

        public List<Tuple<AddressCom32, ushort[]>> ExecutorGetReturnValues()
        {
            lock (m_Lock)
            {
                // A broken channel yields an empty list, so callers iterating the values simply
                // see none.
                return IsFaulted || IsClosed
                    ? new List<Tuple<AddressCom32, ushort[]>>()
                    : CommunicationMasterStep7Com32Server.ExecutorGetReturnValues();
            }
        }

        #region IProfibusMaster
        ushort IProfibusMaster.DefaultDatasetLength
        {
            get
            {
                lock (m_Lock)
                {
                    return IsFaulted || IsClosed ? (ushort)0 : CommunicationMasterStep7Com32Server.DefaultDatasetLength;
                }
            }
            set
            {
                lock (m_Lock)
                {
                    CommunicationMasterStep7Com32Server.DefaultDatasetLength = value;
                }
            }
        }

        ProfibusError IProfibusMaster.DispatcherError
        {
            get
            {
                lock (m_Lock)
                {
                    // Errors are read from the helper only while the channel is usable. Otherwise
                    // a NoConnection error is reported.
                    return IsFaulted || IsClosed ? FaultedError : CommunicationMasterStep7Com32Server.DispatcherError;
                }
            }
        }

        ProfibusError IProfibusMaster.LastError
        {
            get
            {
                lock (m_Lock)
                {
                    return IsFaulted || IsClosed ? FaultedError : CommunicationMasterStep7Com32Server.LastError;
                }
            }
        }

        /// <summary>
        /// Guards the channel field and the per-request state. Monitor locks are reentrant, so
        /// CheckValues and the property getters can run while m_Lock is already held.
        /// </summary>
        protected readonly object m_Lock = new object();

        protected ICommunicationMasterStep7Com32 CommunicationMasterStep7Com32Server
        {
            get
            {
                // Up to five connect passes are made. If all five fail, the getter returns null.
                int retryCount = 5;
                bool found = false;
                while (!found && retryCount > 0)
                {
                    // Assumed true at the start of each pass, so an existing channel ends the loop
                    // after one pass. Only a failed InitPcfgClient clears it.
                    found = true;

                    lock (s_ProcessLock)
                    if (s_CommunicationMasterStep7Com32ServerExecutable == null)
                    {
                        // The helper executable sits in the current directory and is started
                        // without a window. Its only argument is this process's id, which
                        // InitPcfgClient also uses to build the pipe address.
                        String executable = Path.Combine(PowerManagement.GetCurrentDirectory(), "Siemens.Automation.PMC.Com32.exe");
                        s_CommunicationMasterStep7Com32ServerExecutable = new Process
                        {
                            StartInfo =
                            {
                                FileName = executable,
                                Arguments = Process.GetCurrentProcess().Id.ToString(CultureInfo.InvariantCulture),
                                CreateNoWindow = true,
                                UseShellExecute = false
                            }
                        };
                        s_CommunicationMasterStep7Com32ServerExecutable.Start();
                    }


                    if (m_CommunicationMasterStep7Com32Server == null)
                    {
                        found = InitPcfgClient();
                        if (!found)
                        {
                            lock (s_ProcessLock)
                            if (s_CommunicationMasterStep7Com32ServerExecutable != null)
                            {
                                // Disposing the Process object only releases its handle. Clearing
                                // the field makes the next pass start a new helper.
                                s_CommunicationMasterStep7Com32ServerExecutable.Dispose();
                                s_CommunicationMasterStep7Com32ServerExecutable = null;
                            }
                            retryCount--;
                        }
                    }

                }
                return m_CommunicationMasterStep7Com32Server;
            }
        }

        /// <summary>
        /// Opens the duplex named-pipe channel with this object as the callback target, then sends
        /// the master settings through Init. It returns whether a channel is left assigned.
        /// </summary>
        private bool InitPcfgClient()
        {
            var pipeBinding =
                new NetNamedPipeBinding();

            // The endpoint is derived from this process's id, matching the argument given to the
            // helper.
            var factory = new DuplexChannelFactory<ICommunicationMasterStep7Com32>(new InstanceContext(this), pipeBinding,
                new EndpointAddress(Com32.GetUri(Process.GetCurrentProcess().Id)));

            Siemens.Automation.PMC.Utils.TimeoutInMs timeout = new Siemens.Automation.PMC.Utils.TimeoutInMs(5000, 200);
            // The helper may not be listening yet. An EndpointNotFoundException therefore aborts
            // the half-made channel and sleeps before trying again, until the timeout elapses. Any
            // other exception propagates to the caller.
            while (!timeout.IsElapsed)
            {
                try
                {
                    m_CommunicationMasterStep7Com32Server = factory.CreateChannel();
                    m_CommunicationMasterStep7Com32Server.Init(m_ProfibusMasterTypeName, m_DeviceReference, m_CommServerProgId,
                        m_Timeout, m_SlaveAddress);

                    break;
                }
                catch (EndpointNotFoundException)
                {
                    ((ICommunicationObject)m_CommunicationMasterStep7Com32Server).Abort();
                    m_CommunicationMasterStep7Com32Server = null;
                    timeout = timeout.Sleep();
                }
            }
            // If every attempt failed, the field is null. The factory is then aborted and false
            // sends the caller into its retry path.
            if (m_CommunicationMasterStep7Com32Server == null)
            {
                factory.Abort();
                return false;
            }

            return true;
        }
        #endregion

        private CallStateEnum m_Result;

        /// <summary>
        /// Reads each address back after the configured delay. It returns false as soon as the
        /// channel is faulted or closed, a read does not finish, or addr.CompareTo rejects the
        /// registers read. An empty sequence returns true.
        /// </summary>
        private bool CheckValues(IEnumerable<IAddress> addresses)
        {
            if (IsFaulted || IsClosed)
            {
                return false;
            }

            Thread.Sleep(KernelSettings.Default.CommunicationDelayForFlexibleAccess);

            foreach (IAddress addr in addresses)
            {
                IModbusResponseWithData<ushort[]> response =
                    CommunicationMasterStep7Com32Server.ReadHoldingRegisters(new AddressCom32(addr)).ToModbusResponseWithData<ushort[]>();
                if (response.CallState != CallStateEnum.Finished)
                {
                    return false;
                }

                if (!addr.CompareTo(response.Result))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// These fields are set together by GetExecutor and read by ExecutePostStepAction after
        /// every step.
        /// </summary>
        private IEnumerable<IAddress> m_Properties;
        private RequestTypeEnum m_RequestType;

        private void ExecutePostStepAction()
        {
            if (IsFaulted || IsClosed)
                return;

            // For reads, each returned value is copied into the TransportValue of the matching
            // device property. First throws if a returned address has no match in m_Properties,
            // and the cast requires the match to be an IDeviceProperty.
            if (m_RequestType.IsReadRequest())
            {
                List<Tuple<AddressCom32, ushort[]>> returnValues;
                lock (m_Lock)
                {
                    returnValues = m_CommunicationMasterStep7Com32Server.ExecutorGetReturnValues();
                }

                foreach (Tuple<AddressCom32, ushort[]> returnValue in returnValues)
                {
                    ((IDeviceProperty)m_Properties.First(x => x.IsEqual(returnValue.Item1.ToAddressWithTransportValue()))).TransportValue = returnValue.Item2;
                }
            }
            else if (m_RequestType.IsWriteRequest())
            {
                lock (m_Lock)
                {
                    // The wait after a write grows on later attempts (200, then 400, then 12000
                    // ms), giving slow devices more time before the last check. The previous wait
                    // is restored after this loop ends.
                    int retry = 5;
                    // Saved so the shared static wait can be restored after the loop, whatever the
                    // outcome.
                    var waitTimeAfterWrite = Step7RequestDispatcher.WaitTimeAfterWrite;

                    bool writeAndCheckSuccessfully;
                    // Trace with every check failing: checks run at retry 5, 4, 3, 2 and 1, and a
                    // repeat follows each of the first four, giving five checks and four repeated
                    // writes. A passing check ends the loop at once.
                    do
                    {
                        // The addresses to check are rebuilt on each pass from the helper's return
                        // values and mapped back to the caller's own address objects. First throws
                        // on an unmatched address.
                        List<IAddress> addresses = m_CommunicationMasterStep7Com32Server.ExecutorGetReturnValues()
                            .Select(
                                returnValue =>
                                    m_Properties.First(x => x.IsEqual(returnValue.Item1.ToAddressWithTransportValue()))).ToList();

                        // Passes 5 and 4 keep the saved wait. The new value is in place before
                        // that pass's check and its repeat.
                        if (retry == 3)
                            Step7RequestDispatcher.WaitTimeAfterWrite = 200;
                        else if (retry == 2)
                            Step7RequestDispatcher.WaitTimeAfterWrite = 400;
                        else if (retry == 1)
                            Step7RequestDispatcher.WaitTimeAfterWrite = 12000;

                        // Only the first address decides, so at least one return value is needed.
                        // Writes to the write-only data set count as successful without a
                        // read-back.
                        if (addresses.First().DataSet == WRITEONLY_DATASET)
                        {
                            writeAndCheckSuccessfully = true;
                        }
                        else
                        {
                            writeAndCheckSuccessfully = CheckValues(addresses);
                        }

                        // No repeat is issued on a faulted channel or on the last pass.
                        if (!IsFaulted && !writeAndCheckSuccessfully && retry > 1)
                        {
                            m_CommunicationMasterStep7Com32Server.ExecutorRepeatStep();
                        }

                    } while (--retry > 0 && !writeAndCheckSuccessfully);
                    Step7RequestDispatcher.WaitTimeAfterWrite = waitTimeAfterWrite;
                    // A fault is not reported as a rejection. ExecutorCallStateEnumResult then
                    // reports Finished through its fault check instead.
                    m_WriteRejected = !IsFaulted && !writeAndCheckSuccessfully;
                }
            }
        }

        public bool ExecutorStep()
        {
            bool returnValue = false;
            // Uses the field rather than the lazy property, so no connection is made here. Without
            // a prior GetExecutor, the step returns false.
            if (m_CommunicationMasterStep7Com32Server != null && !IsFaulted && !IsClosed)
            {
                lock (m_Lock)
                {
                    returnValue = m_CommunicationMasterStep7Com32Server.ExecutorStep();
                }
                // Runs after the step's lock is released, and takes m_Lock again itself for the
                // read or write follow-up.
                ExecutePostStepAction();
            }
            // A rejected write makes the step report false even when the remote step succeeded.
            return returnValue && !m_WriteRejected;
        }

        public bool ExecutorRepeatStep()
        {
            lock (m_Lock)
            {
                return (IsFaulted || IsClosed) ? false : m_CommunicationMasterStep7Com32Server.ExecutorRepeatStep();
            }
        }

        void IDisposable.Dispose()
        {
            lock (m_Lock)
            {
                if (m_CommunicationMasterStep7Com32Server != null)
                {
                    if (IsFaulted || IsClosed)
                    {
                        ((ICommunicationObject)m_CommunicationMasterStep7Com32Server).Abort();
                    }
                    else
                    {
                        try
                        {
                            // The final call state is read before closing, so
                            // ExecutorCallStateEnumResult can still answer after disposal. If
                            // reading or closing throws, Finished is stored instead. A faulted or
                            // closed channel is only aborted, and m_Result keeps its previous
                            // value.
                            m_Result = m_CommunicationMasterStep7Com32Server.ExecutorCallStateEnumResult;
                            ((ICommunicationObject)m_CommunicationMasterStep7Com32Server).Close();
                            m_CommunicationMasterStep7Com32Server.Dispose();
                        }
                        catch
                        {
                            m_Result = CallStateEnum.Finished;
                        }
                    }

                    m_CommunicationMasterStep7Com32Server = null;
                }
            }

        }

        /// <summary>
        /// Unlike IDisposable.Dispose, this leaves the channel field assigned and caches no result.
        /// </summary>
        void IProfibusMaster.Close()
        {
            lock (m_Lock)
            {
                if (IsFaulted || IsClosed)
                {
                    ((ICommunicationObject)CommunicationMasterStep7Com32Server).Abort();
                }
                else
                {
                    CommunicationMasterStep7Com32Server.Dispose();
                }
            }
        }

        IModbusTransport ICommunicationMaster.Transport
        {
            get { throw new NotImplementedException(); }
        }

        int ICommunicationMaster.ResponseTimeout
        {
            get
            {
                lock (m_Lock)
                {
                    return CommunicationMasterStep7Com32Server.ResponseTimeout;
                }
            }
            set
            {
                lock (m_Lock)
                {
                    CommunicationMasterStep7Com32Server.ResponseTimeout = value;
                }
            }
        }

        byte ICommunicationMaster.SlaveId
        {
            get
            {
                lock (m_Lock)
                {
                    return CommunicationMasterStep7Com32Server.SlaveId;
                }
            }
            set
            {
                lock (m_Lock)
                {
                    CommunicationMasterStep7Com32Server.SlaveId = value;
                }
            }
        }

        #region private variable to detecte the changes in communication
        /// <summary>
        /// Local flag only. It is set after the helper's stop or resume call returns, so if that
        /// call throws, the flag stays unchanged.
        /// </summary>
        private bool m_IsCommunicationStopped = false;
        #endregion private variable to detecte the changes in communication

        bool ICommunicationMaster.IsStopped
        {
            get
            {
                lock (m_Lock)
                {
                    return m_IsCommunicationStopped;
                }
            }
        }

        ICommandExecutor ICommunicationMaster.GetExecutor(RequestTypeEnum commandType, DeviceAction deviceAction,
                                    IEnumerable<IAddress> data)
        {
            lock (m_Lock)
            {
                // Stored before InitExecutor so that ExecutePostStepAction can map the returned
                // addresses back to these objects.
                this.m_Properties = data;
                this.m_RequestType = commandType;
                m_WriteRejected = false;

                // Write requests send each address with its transport value, and the cast throws
                // for an address that lacks one. Read requests send plain addresses.
                CommunicationMasterStep7Com32Server.InitExecutor(commandType,
                        commandType.IsWriteRequest() ? data.Select(x => new AddressCom32((IAddressWithTransportValue)x)).ToArray() : data.Select(x => new AddressCom32(x)).ToArray());

                return new CommandExecutorPcfgClient(this);
            }
        }

        void ICommunicationMaster.StopCommunication()
        {
            lock (m_Lock)
            {
                CommunicationMasterStep7Com32Server.StopCommunication();
                m_IsCommunicationStopped = true;
            }
        }

        void ICommunicationMaster.ResumeCommunication()
        {
            lock (m_Lock)
            {
                CommunicationMasterStep7Com32Server.ResumeCommunication();
                m_IsCommunicationStopped = false;
            }
        }

        IModbusResponseWithData<IList<byte[]>> ICommunicationMaster.ReadDeviceIdentification(byte objectId,
            byte category)
        {
            lock (m_Lock)
            {
                return CommunicationMasterStep7Com32Server.ReadDeviceIdentification(objectId, category).ToModbusResponseWithData<IList<byte[]>>();
            }
        }

        IModbusResponseWithData<bool[]> ICommunicationMaster.ReadCoils(IAddress startAddress)
        {
            throw new NotImplementedException();
        }

        IModbusResponseWithData<bool[]> ICommunicationMaster.ReadDiscreteInputs(IAddress startAddress)
        {
            throw new NotImplementedException();
        }

        IModbusResponseWithData<ushort[]> ICommunicationMaster.ReadHoldingRegisters(IAddress startAddress)
        {
            lock (m_Lock)
            {
                // Addresses are wrapped as AddressCom32 to cross the pipe, and the ResponseCom32
                // that comes back is turned into a typed response. The other forwarded calls
                // follow the same pattern.
                return CommunicationMasterStep7Com32Server.ReadHoldingRegisters(
                        new AddressCom32(startAddress)).ToModbusResponseWithData<ushort[]>();
            }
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

        private Func<byte[], double, bool> m_ReadDataLogCurrentCallBack;
        IModbusResponseWithData<IEnumerable<byte[]>> ICommunicationMaster.ReadDataLog(DataLogId id, uint startOid, uint endOid,
                                                                int slot, Func<byte[], double, bool> processRecord)
        {
            lock (m_Lock)
            {
                try
                {
                    // The callback is held only for the length of this call, during which the
                    // helper can invoke DataLogProcessRecord over the duplex channel. The finally
                    // block clears it even when the call throws.
                    m_ReadDataLogCurrentCallBack = processRecord;
                    return CommunicationMasterStep7Com32Server.ReadDataLog(id, startOid, endOid, slot).ToModbusResponseWithData<IEnumerable<byte[]>>();
                }
                finally
                {
                    m_ReadDataLogCurrentCallBack = null;
                }
            }
        }

        IModbusResponse ICommunicationMaster.WriteSingleCoil(IAddress address, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        IModbusResponse ICommunicationMaster.WriteSingleCoilNoResponse(IAddress address, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        IModbusResponse ICommunicationMaster.WriteSingleRegister(IAddress address, ActionCommand command)
        {
            lock (m_Lock)
            {
                return CommunicationMasterStep7Com32Server.WriteSingleRegister(new AddressCom32(address),
                    command).ToModbusResponseWithData<ushort[]>();
            }
        }

        IModbusResponse ICommunicationMaster.WriteSingleRegisterNoResponse(IAddress address, ActionCommand command)
        {
            lock (m_Lock)
            {
                return CommunicationMasterStep7Com32Server.WriteSingleRegister(new AddressCom32(address),
                    command).ToModbusResponseWithData<ushort[]>();
            }
        }

        IModbusResponse ICommunicationMaster.WriteMultipleCoils(IAddress startAddress, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        IModbusResponse ICommunicationMaster.WriteMultipleCoilsNoResponse(IAddress startAddress, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        IModbusResponse ICommunicationMaster.WriteMultipleRegisters(IAddress startAddress, ActionCommand command)
        {
            lock (m_Lock)
            {
                return CommunicationMasterStep7Com32Server.WriteMultipleRegisters(new AddressCom32(startAddress),
                    command).ToModbusResponseWithData<ushort[]>();
            }
        }

        IModbusResponse ICommunicationMaster.WriteMultipleRegistersNoResponse(IAddress startAddress,
            ActionCommand command)
        {
            lock (m_Lock)
            {
                return CommunicationMasterStep7Com32Server.WriteMultipleRegistersNoResponse(new AddressCom32(startAddress),
                    command).ToModbusResponseWithData<ushort[]>();
            }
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

        /// <summary>
        /// Entry point for the helper's data-log callback. With no callback stored it returns true;
        /// otherwise it returns the callback's own answer.
        /// </summary>
        public bool DataLogProcessRecord(byte[] data, double number)
        {
            return m_ReadDataLogCurrentCallBack == null || m_ReadDataLogCurrentCallBack(data, number);
        }
    }
}
