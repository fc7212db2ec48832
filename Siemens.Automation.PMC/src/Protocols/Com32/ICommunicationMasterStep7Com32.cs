using System;
using System.Collections.Generic;
using System.ServiceModel;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Profibus;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Protocols.Com32
{
    /// <summary>
    /// Contract of the PROFIBUS master served by the Com32 helper process over a named pipe.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(ICommunicationMasterStep7Com32CallBack))]
    public interface ICommunicationMasterStep7Com32 : IDisposable
    {
        ushort DefaultDatasetLength { [OperationContract] get; [OperationContract] set; }

        ProfibusError DispatcherError { [OperationContract] get; }

        ProfibusError LastError { [OperationContract] get; }

        int ResponseTimeout { [OperationContract] get; [OperationContract] set; }

        byte SlaveId { [OperationContract] get; [OperationContract] set; }

        int ExecutorNumberOfSteps { [OperationContract] get; }

        CallStateEnum ExecutorCallStateEnumResult { [OperationContract] get; }

        [OperationContract]
        void Init(string profibusMasterTypeName, string deviceReference, string commServerProgId, int timeout, int slaveAddress);

        [OperationContract]
        void InitExecutor(RequestTypeEnum commandType, AddressCom32[] data);

        [OperationContract]
        bool ExecutorStep();

        [OperationContract]
        bool ExecutorRepeatStep();

        [OperationContract]
        List<Tuple<AddressCom32, ushort[]>> ExecutorGetReturnValues();

        [OperationContract]
        void StopCommunication();

        [OperationContract]
        void ResumeCommunication();

        [OperationContract]
        ResponseCom32 ReadDeviceIdentification(byte objectId, byte category);

        [OperationContract]
        ResponseCom32 ReadHoldingRegisters(AddressCom32 startAddress);

        [OperationContract]
        ResponseCom32 WriteSingleRegister(AddressCom32 address, ActionCommand command);

        [OperationContract]
        ResponseCom32 WriteSingleRegisterNoRespose(AddressCom32 address, ActionCommand command);

        [OperationContract]
        ResponseCom32 WriteMultipleRegisters(AddressCom32 startAddress, ActionCommand command);

        [OperationContract]
        ResponseCom32 WriteMultipleRegistersNoResponse(AddressCom32 startAddress, ActionCommand command);

        [OperationContract]
        ResponseCom32 ReadDataLog(DataLogId id, uint startOid, uint endOid, int slot);

        [OperationContract]
        ResponseCom32 ReadWaveForm(byte[] frame);

        [OperationContract]
        ResponseCom32 ReadEventMemory(uint objectId, byte numberOfRecords);

        [OperationContract]
        ResponseCom32 ReadLoadProfileMemory(uint objectId, byte numberOfRecords, byte dataIdentifier);

        [OperationContract(Name = "DailyWorkCountersRange")]
        ResponseCom32 DailyWorkCounters(ulong dataID, ulong tarifStartID, ulong tarifEndID);

        [OperationContract(Name = "DailyWorkCountersEntries")]
        ResponseCom32 DailyWorkCounters(ulong dataID, ulong tarifStartID, int numberOfEntries);

        [OperationContract]
        ResponseCom32 ReadHoldingRegistersPasswordRequest(AddressCom32 startAddress, ushort password);

        [OperationContract]
        ResponseCom32 WriteSingleRegisterWithPassword(ushort startAddress, ushort value, ushort password);

        [OperationContract]
        ResponseCom32 WriteMultipleRegistersWithPassword(ushort startAddress, ushort[] values, ushort password);

        [OperationContract]
        ResponseCom32 WriteMultipleRegistersWithPasswordNoResponse(ushort startAddress, ushort[] values, ushort password);
    }

    public interface ICommunicationMasterStep7Com32CallBack
    {
        [OperationContract]
        bool DataLogProcessRecord(byte[] data, double number);
    }
}
