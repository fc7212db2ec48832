using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus
{
    /// <summary>
    /// Definition of an IModbusMaster. This is used on TCP and serial devices.
    /// </summary>
    public interface IModbusMaster: IDisposable
    {

        /// <summary>
        /// The IModbusTransport used for communicating.
        /// </summary>
        IModbusTransport Transport { get; }

        /// <summary>
        /// This is the response timeout for a protocol dependent operation. In the TCP case, this is useful when establishing a connection for instance.
        /// In general, this should correspond to a read or write operation timeout.
        /// </summary>
        int ResponseTimeout { get; set; }

        /// <summary>
        /// This is the identifier of the Modbus slave.
        /// </summary>
        byte SlaveId { get; }


        /// <summary>
        /// Reads the ON/OFF status of discrete outputs in the slave. 
        /// This is a same as Modbus/RTU function 0x01. 
        /// </summary>
        /// <param name="startAddress">The address to read from.</param>
        /// <param name="numOfValues">Indicates how many coils to read. This is a value between 1 and 2000.</param>
        /// <returns></returns>
        IModbusResponseWithData<bool[]> ReadCoils(ushort startAddress, ushort numOfValues);

        /// <summary>
        /// Reads the ON/OFF status of discrete inputs in the slave. 
        /// This is a same as Modbus/RTU function 0x02. 
        /// </summary>
        /// <param name="startAddress">The address to read from.</param>
        /// <param name="numOfValues">Indicates how many discrete inputs to read. This is a value between 1 and 2000.</param>
        /// <returns></returns>
        IModbusResponseWithData<bool[]> ReadDiscreteInputs(ushort startAddress, ushort numOfValues);

        /// <summary>
        /// Reads a block of contiguous registers in the slave. 
        /// This is a same as Modbus/RTU function 0x03. 
        /// </summary>
        /// <param name="startAddress">The address to read from.</param>
        /// <param name="numOfValues">Indicates how many holding registers to read. This is a value between 1 and 125.</param>
        /// <returns></returns>
        IModbusResponseWithData<ushort[]> ReadHoldingRegisters(ushort startAddress, ushort numOfValues);

        /// <summary>
        /// Reads from 1 to approximately 125 contiguous input registers in the remote device. 
        /// This is a same as Modbus/RTU function 0x04. 
        /// </summary>
        /// <param name="startAddress">The address to read from.</param>
        /// <param name="numOfValues">Indicates how many input registers to read. This is a value between 1 and 125.</param>
        /// <returns></returns>
        IModbusResponseWithData<ushort[]> ReadInputRegisters(ushort startAddress, ushort numOfValues);


        /// <summary>
        /// Forces a single coil in the slave to either ON or OFF. 
        /// This is a same as Modbus/RTU function 0x05. 
        /// </summary>
        /// <param name="address">The coil's address.</param>
        /// <param name="value">Indicates ON or OFF.</param>
        /// <returns></returns>
        IModbusResponse WriteSingleCoil(ushort address, bool value);

        /// <summary>
        /// Forces a single coil in the slave to either ON or OFF. 
        /// This is a same as Modbus/RTU function 0x05, but there will not be waiting for response from Server.
        /// </summary>
        /// <param name="address">The coil's address.</param>
        /// <param name="value">Indicates ON or OFF.</param>
        /// <returns></returns>
        IModbusResponse WriteSingleCoilNoResponse(ushort address, bool value);

        /// <summary>
        /// Presets a value into a single eight-bit register. 
        /// This is a same as Modbus/RTU function 0x06. 
        /// </summary>
        /// <param name="address">The register's address.</param>
        /// <param name="value">The value to be written into the register.</param>
        /// <returns></returns>
        IModbusResponse WriteSingleRegister(ushort address, ushort value);

        /// <summary>
        /// Presets a value into a single eight-bit register. 
        /// This is a same as Modbus/RTU function 0x06, but there will not be waiting for response from Server.
        /// </summary>
        /// <param name="address">The register's address.</param>
        /// <param name="value">The value to be written into the register.</param>
        /// <returns></returns>
        IModbusResponse WriteSingleRegisterNoResponse(ushort address, ushort value);


        /// <summary>
        /// Forces each coil in a sequence of coils to either ON or OFF. 
        /// This is a same as Modbus/RTU function 0x0F. 
        /// </summary>
        /// <param name="startAddress">The address to start writing to.</param>
        /// <param name="values">The values to write.</param>
        /// <returns></returns>
        IModbusResponse WriteMultipleCoils(ushort startAddress, bool[] values);

        /// <summary>
        /// Forces each coil in a sequence of coils to either ON or OFF. 
        /// This is a same as Modbus/RTU function 0x0F, but there will not be waiting for response from Server.
        /// </summary>
        /// <param name="startAddress">The address to start writing to.</param>
        /// <param name="values">The values to write.</param>
        /// <returns></returns>
        IModbusResponse WriteMultipleCoilsNoResponse(ushort startAddress, bool[] values);


        /// <summary>
        /// Presets values into a sequence of holding registers. 
        /// This is a same as Modbus/RTU function 0x10. 
        /// </summary>
        /// <param name="startAddress">The register to start writing to.</param>
        /// <param name="values">The values to write.</param>
        /// <returns></returns>
        IModbusResponse WriteMultipleRegisters(ushort startAddress, ushort[] values);

        /// <summary>
        /// Presets values into a sequence of holding registers. 
        /// This is a same as Modbus/RTU function 0x10, but there will not be waiting for response from Server.
        /// </summary>
        /// <param name="startAddress">The register to start writing to.</param>
        /// <param name="values">The values to write.</param>
        /// <returns></returns>
        IModbusResponse WriteMultipleRegistersNoResponse(ushort startAddress, ushort[] values);

        /// <summary>
        /// Gets device identification from the slave
        /// </summary>
        /// <param name="objectID">Object id to read (basic, regular, extended)</param>
        /// <param name="category">Read device id, individual access, stream</param>
        /// <returns>List of objects from the slave</returns>
        IModbusResponseWithData<IList<byte[]>> ReadDeviceIdentification(byte objectID, byte category);
    }
}
