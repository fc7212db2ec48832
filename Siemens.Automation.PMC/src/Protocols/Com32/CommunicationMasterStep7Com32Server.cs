/*
 * Exposes a Profibus/Modbus master as a WCF service by forwarding every
 * ICommunicationMasterStep7Com32 call to an IProfibusMaster built by reflection in Init, and to a
 * step executor built by InitExecutor. Init must succeed before the forwarding properties,
 * InitExecutor and the register requests are used, because these read m_ProfibusMaster directly.
 * Addresses arrive as AddressCom32 and are converted with ToAddressWithTransportValue. Results are
 * wrapped in ResponseCom32. PAC4200 operations test the master's type per call, and ReadDataLog
 * streams records to the client over the duplex callback channel, which the reentrant concurrency
 * mode lets run while the call is still open.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.ServiceModel;
using System.Security.Permissions;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Profibus;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.BDS.FlexibleAccess;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;

namespace Siemens.Automation.PMC.Protocols.Com32
{
    /// <summary>
    ///   Implementation of the ICommunicationMasterStep7Com32 Interface
    /// </summary>
    [ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Reentrant)]
    public class CommunicationMasterStep7Com32Server : ICommunicationMasterStep7Com32, IDisposable
    {
        #region IDisposable

        #pragma warning disable 1591
        /// <summary>
        /// Releases the master if Init created one; otherwise only the references are dropped.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (m_ProfibusMaster != null)
            {
                m_ProfibusMaster.Dispose();
            }
            m_ProfibusMaster = null;

            // The executor is not disposed here. Clearing the reference makes the Executor members
            // fall back to their empty results: zero steps, Finished, false and an empty list.
            m_CommandExecutorCom32Server = null;
        }
        #pragma warning restore 1591

        #endregion IDisposable

        /// <summary>
        ///   Interface to the communication to the Profibus
        /// </summary>
        private IProfibusMaster m_ProfibusMaster;

        /// <summary>
        ///   the command executor
        /// </summary>
        private CommandExecutorCom32Server m_CommandExecutorCom32Server;

        #region ICommunicationMasterStep7Com32

        /// <inheritdoc />
        #pragma warning disable 1591
        ushort ICommunicationMasterStep7Com32.DefaultDatasetLength
        {
            // These accessors forward straight to the master. Without a master from Init, they
            // throw NullReferenceException.
            get { return m_ProfibusMaster.DefaultDatasetLength; }
            set { m_ProfibusMaster.DefaultDatasetLength = value; }
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        ProfibusError ICommunicationMasterStep7Com32.DispatcherError
        {
            get { return m_ProfibusMaster.DispatcherError; }
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        ProfibusError ICommunicationMasterStep7Com32.LastError
        {
            get { return m_ProfibusMaster.LastError; }
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        int ICommunicationMasterStep7Com32.ResponseTimeout
        {
            get { return m_ProfibusMaster.ResponseTimeout; }
            set { m_ProfibusMaster.ResponseTimeout = value; }
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        byte ICommunicationMasterStep7Com32.SlaveId
        {
            get { return m_ProfibusMaster.SlaveId; }
            set { m_ProfibusMaster.SlaveId = value; }
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        int ICommunicationMasterStep7Com32.ExecutorNumberOfSteps
        {
            get
            {
                // Before InitExecutor, or after Dispose, this reports zero steps, so a client loop
                // over the steps runs no iterations.
                if (m_CommandExecutorCom32Server != null)
                {
                    return m_CommandExecutorCom32Server.NumberOfSteps;
                }
                return 0;
            }
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        CallStateEnum ICommunicationMasterStep7Com32.ExecutorCallStateEnumResult
        {
            get
            {
                // With no executor, this reports Finished, so a client polling the call state sees
                // nothing pending.
                if (m_CommandExecutorCom32Server != null)
                {
                    return m_CommandExecutorCom32Server.CallStateEnumResult;
                }
                return CallStateEnum.Finished;
            }
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        void ICommunicationMasterStep7Com32.Init(
            string profibusMasterTypeName,
            string deviceReference,
            string commServerProgId,
            int timeout,
            int slaveAddress)
        {
            // An unresolvable name yields null, and Init then returns without error, keeping any
            // previous master. Types outside the executing assembly and mscorlib need an
            // assembly-qualified name to resolve.
            Type className = Type.GetType(profibusMasterTypeName);

            if (className != null)
            {
                // Only a public constructor with parameters (string, string, int) is accepted; it
                // receives deviceReference, commServerProgId and timeout in that order. If no such
                // constructor exists, Init does nothing.
                ConstructorInfo constructorInfo = className.GetConstructor(new Type[] { typeof(string), typeof(string), typeof(int) });
                if (constructorInfo != null)
                {
                    // An exception thrown by the constructor reaches the caller wrapped in
                    // TargetInvocationException, and the current master stays in place.
                    var ret = constructorInfo.Invoke(new object[] { deviceReference, commServerProgId, timeout });

                    var bdsMaster = ret as BDSFlexibleAccessMaster;
                    // A value of -1 keeps whatever slave address the BDS master set in its
                    // constructor. Masters of any other type ignore slaveAddress.
                    if (slaveAddress != -1 && bdsMaster != null)
                    {
                        bdsMaster.SlaveAddress = slaveAddress;
                    }

                    // The direct cast throws InvalidCastException when the constructed type does
                    // not implement IProfibusMaster. This happens before the old master is
                    // touched.
                    var newMaster = (IProfibusMaster)ret;
                    // The old master is disposed only after the new one has been built and cast,
                    // so a failing Init leaves the previous master usable.
                    if (m_ProfibusMaster != null)
                    {
                        m_ProfibusMaster.Dispose();
                    }
                    m_ProfibusMaster = newMaster;
                }
            }
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        void ICommunicationMasterStep7Com32.InitExecutor(RequestTypeEnum commandType, AddressCom32[] data)
        {
            // Any previous executor is replaced without being disposed. The request type is
            // converted with SetCom32, and each address is converted to its transport form. A null
            // data array makes Select throw ArgumentNullException.
            m_CommandExecutorCom32Server = new CommandExecutorCom32Server(
                m_ProfibusMaster.GetExecutor(commandType.SetCom32(), null, data.Select(x => x.ToAddressWithTransportValue()).ToArray()));
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        bool ICommunicationMasterStep7Com32.ExecutorStep()
        {
            // The short-circuit returns false when no executor exists, so Step is only called on a
            // live executor.
            return m_CommandExecutorCom32Server != null && m_CommandExecutorCom32Server.Step();
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        bool ICommunicationMasterStep7Com32.ExecutorRepeatStep()
        {
            // RepeatStep likewise returns false when InitExecutor has not run.
            return m_CommandExecutorCom32Server != null && m_CommandExecutorCom32Server.RepeatStep();
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        List<Tuple<AddressCom32, ushort[]>> ICommunicationMasterStep7Com32.ExecutorGetReturnValues()
        {
            if (m_CommandExecutorCom32Server != null)
            {
                return m_CommandExecutorCom32Server.GetReturnValues();
            }
            // Returns a fresh empty list rather than null, so callers can enumerate the result
            // without a null check.
            return new List<Tuple<AddressCom32, ushort[]>>();
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        void ICommunicationMasterStep7Com32.StopCommunication()
        {
            // Forwards to the master; the ResumeCommunication call below does the same.
            m_ProfibusMaster.StopCommunication();
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        void ICommunicationMasterStep7Com32.ResumeCommunication()
        {
            m_ProfibusMaster.ResumeCommunication();
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        ResponseCom32 ICommunicationMasterStep7Com32.ReadDeviceIdentification(byte objectId, byte category)
        {
            // objectId and category are passed to the master unchanged. Only the response is
            // converted into ResponseCom32.
            return new ResponseCom32(m_ProfibusMaster.ReadDeviceIdentification(objectId, category));
        }
        #pragma warning restore 1591


        /// <inheritdoc />
        #pragma warning disable 1591
        ResponseCom32 ICommunicationMasterStep7Com32.ReadHoldingRegisters(AddressCom32 startAddress)
        {
            // The start address is converted to its transport form before the master reads the
            // registers.
            return new ResponseCom32(m_ProfibusMaster.ReadHoldingRegisters(startAddress.ToAddressWithTransportValue()));
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        ResponseCom32 ICommunicationMasterStep7Com32.WriteSingleRegister(AddressCom32 address, ActionCommand command)
        {
            return new ResponseCom32(m_ProfibusMaster.WriteSingleRegister(address.ToAddressWithTransportValue(), command));
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        ResponseCom32 ICommunicationMasterStep7Com32.WriteSingleRegisterNoRespose(AddressCom32 address, ActionCommand command)
        {
            // The interface member WriteSingleRegisterNoRespose maps to the master's
            // WriteSingleRegisterNoResponse.
            return new ResponseCom32(m_ProfibusMaster.WriteSingleRegisterNoResponse(address.ToAddressWithTransportValue(), command));
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        ResponseCom32 ICommunicationMasterStep7Com32.WriteMultipleRegisters(AddressCom32 startAddress, ActionCommand command)
        {
            // The action command travels unchanged alongside the converted start address.
            return new ResponseCom32(m_ProfibusMaster.WriteMultipleRegisters(startAddress.ToAddressWithTransportValue(), command));
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        ResponseCom32 ICommunicationMasterStep7Com32.WriteMultipleRegistersNoResponse(AddressCom32 startAddress, ActionCommand command)
        {
            return new ResponseCom32(m_ProfibusMaster.WriteMultipleRegistersNoResponse(startAddress.ToAddressWithTransportValue(), command));
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        public ResponseCom32 ReadDataLog(DataLogId id, uint startOid, uint endOid, int slot)
        {
            // The field is read once into a local, so the null test and the call use the same
            // master even if a reentrant call runs Init in between. The master is used through its
            // ICommunicationMaster view.
            ICommunicationMaster profibusMaster = m_ProfibusMaster;
            // A missing master is reported as NotImplementedException rather than
            // NullReferenceException.
            if (profibusMaster == null)
                throw new NotImplementedException();
            // ReadDataLogCallback is handed to the master, so records reach the client while the
            // read is still running.
            return new ResponseCom32(profibusMaster.ReadDataLog(id, startOid, endOid, slot, ReadDataLogCallback));
        }
        #pragma warning restore 1591

        /// <summary>
        /// gets called back on Read
        /// </summary>
        /// <param name="data">data return</param>
        /// <param name="progress">postition [0,1] indicating progress</param>
        /// <returns>true to stop</returns>
        private bool ReadDataLogCallback(byte[] data, double progress)
        {
            // This relies on running inside the ReadDataLog operation, where
            // OperationContext.Current belongs to that client's call. The client's answer is
            // returned unchanged, and true asks the master to stop reading.
            return OperationContext.Current.GetCallbackChannel<ICommunicationMasterStep7Com32CallBack>().DataLogProcessRecord(data, progress);
        }


        /// <inheritdoc />
        #pragma warning disable 1591
        ResponseCom32 ICommunicationMasterStep7Com32.ReadWaveForm(byte[] frame)
        {
            // The `as` test yields null when no master exists as well as when the master lacks
            // IPAC4200CustomMaster. Both cases end in InvalidCastException.
            IPAC4200CustomMaster pac4200Master = m_ProfibusMaster as IPAC4200CustomMaster;
            if (pac4200Master != null)
                return new ResponseCom32(pac4200Master.ReadWaveForm(frame));
            throw new InvalidCastException();
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        ResponseCom32 ICommunicationMasterStep7Com32.ReadEventMemory(uint objectId, byte numberOfRecords)
        {
            // This uses the same per-call PAC4200 type test as ReadWaveForm; objectId and
            // numberOfRecords pass through unchanged.
            IPAC4200CustomMaster pac4200Master = m_ProfibusMaster as IPAC4200CustomMaster;
            if (pac4200Master != null)
                return new ResponseCom32(pac4200Master.ReadEventMemory(objectId, numberOfRecords));
            throw new InvalidCastException();
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        ResponseCom32 ICommunicationMasterStep7Com32.ReadLoadProfileMemory(uint objectId, byte numberOfRecords, byte dataIdentifier)
        {
            // dataIdentifier is forwarded with the object id and record count; it goes through the
            // same type test.
            IPAC4200CustomMaster pac4200Master = m_ProfibusMaster as IPAC4200CustomMaster;
            if (pac4200Master != null)
                return new ResponseCom32(pac4200Master.ReadLoadProfileMemory(objectId, numberOfRecords, dataIdentifier));
            throw new InvalidCastException();
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        #pragma warning disable 1591
        ResponseCom32 ICommunicationMasterStep7Com32.DailyWorkCounters(ulong dataID, ulong tarifStartID, ulong tarifEndID)
        {
            // This overload bounds the tariff range by an end identifier.
            IPAC4200CustomMaster pac4200Master = m_ProfibusMaster as IPAC4200CustomMaster;
            if (pac4200Master != null)
                return new ResponseCom32(pac4200Master.DailyWorkCounters(dataID, tarifStartID, tarifEndID));
            throw new InvalidCastException();
        }


        /// <inheritdoc />
        ResponseCom32 ICommunicationMasterStep7Com32.DailyWorkCounters(ulong dataID, ulong tarifStartID, int numberOfEntries)
        {
            // This overload takes a number of entries counted from tarifStartID instead of an end
            // identifier. Otherwise it works like the overload above.
            IPAC4200CustomMaster pac4200Master = m_ProfibusMaster as IPAC4200CustomMaster;
            if (pac4200Master != null)
                return new ResponseCom32(pac4200Master.DailyWorkCounters(dataID, tarifStartID, numberOfEntries));
            throw new InvalidCastException();
        }
        #pragma warning restore 1591

        /// <inheritdoc />
        ResponseCom32 ICommunicationMasterStep7Com32.ReadHoldingRegistersPasswordRequest(AddressCom32 startAddress, ushort password)
        {
            throw new System.NotImplementedException();
        }

        /// <inheritdoc />
        ResponseCom32 ICommunicationMasterStep7Com32.WriteSingleRegisterWithPassword(ushort startAddress, ushort value, ushort password)
        {
            throw new System.NotImplementedException();
        }

        /// <inheritdoc />
        ResponseCom32 ICommunicationMasterStep7Com32.WriteMultipleRegistersWithPassword(ushort startAddress, ushort[] values, ushort password)
        {
            throw new System.NotImplementedException();
        }

        /// <inheritdoc />
        ResponseCom32 ICommunicationMasterStep7Com32.WriteMultipleRegistersWithPasswordNoResponse(ushort startAddress, ushort[] values, ushort password)
        {
            throw new System.NotImplementedException();
        }
        #endregion
    }
}
