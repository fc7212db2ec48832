using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Protocols.Modbus
{
    /// <summary>
    /// A master that talks to one slave over a transport.
    /// </summary>
    public interface ICommunicationMaster : IDisposable
    {
        IModbusTransport Transport { get; }

        int ResponseTimeout { get; set; }

        byte SlaveId { get; set; }

        bool IsStopped { get; }

        ICommandExecutor GetExecutor(RequestTypeEnum commandType, DeviceAction deviceAction, IEnumerable<IAddress> data);

        void StopCommunication();

        void ResumeCommunication();

        IModbusResponseWithData<IList<byte[]>> ReadDeviceIdentification(byte objectID, byte category);

        IModbusResponseWithData<bool[]> ReadCoils(IAddress startAddress);

        IModbusResponseWithData<bool[]> ReadDiscreteInputs(IAddress startAddress);

        IModbusResponseWithData<ushort[]> ReadHoldingRegisters(IAddress startAddress);

        IModbusResponseWithData<ushort[]> ReadInputRegisters(IAddress startAddress);

        IModbusResponseWithData<ushort[]> ReadFileRecord(IAddress startAddress);

        IModbusResponseWithData<byte[]> ReadFile(SystemFileFileId fileId, Func<uint, uint, bool> callback);

        IModbusResponseWithData<IEnumerable<byte[]>> ReadDataLog(DataLogId id, uint startOid, uint endOid, int slot, Func<byte[], double, bool> processRecord);

        IModbusResponse WriteSingleCoil(IAddress address, ActionCommand command);

        IModbusResponse WriteSingleCoilNoResponse(IAddress address, ActionCommand command);

        IModbusResponse WriteSingleRegister(IAddress address, ActionCommand command);

        IModbusResponse WriteSingleRegisterNoResponse(IAddress address, ActionCommand command);

        IModbusResponse WriteMultipleCoils(IAddress startAddress, ActionCommand command);

        IModbusResponse WriteMultipleCoilsNoResponse(IAddress startAddress, ActionCommand command);

        IModbusResponse WriteMultipleRegisters(IAddress startAddress, ActionCommand command);

        IModbusResponse WriteMultipleRegistersNoResponse(IAddress startAddress, ActionCommand command);

        IModbusResponse ReadWriteMultipleRegisters(IAddress writeAddress, IAddress readAddress, ushort[] datatoWrite);

        IModbusResponse WriteFile(SystemFileFileId fileId, ActionCommand command, Func<uint, uint, bool> callback);

        IModbusResponseWithData<byte[]> ReportSlaveID();
    }
}
