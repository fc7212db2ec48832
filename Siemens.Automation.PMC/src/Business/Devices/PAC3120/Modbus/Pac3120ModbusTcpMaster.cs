using System;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Modbus
{
	/// <summary>
	/// This override of a ModbusTcpMaster has been created due to a bug in the PAC3120
	/// communication firmware. This master implements not the specific device where the client is
	/// communicating with, but the technology to be used.
	/// 
	/// This specific implementation provides a method to send a multi-register-write request with the
	/// start address decremented by one, to avoid the bug.
	/// </summary>
	public class Pac3120ModbusTcpMaster : ModbusTcpMaster, IPac3120ModbusMaster
	{
		/// <summary>
		/// Constructor for PAC3120MODBUSTCPMaster. 
		/// </summary>
		/// <param name="slaveId">the ID of the slave which will be called</param>
		/// <param name="transport">the ModbusTransport object.</param>
		public Pac3120ModbusTcpMaster(byte slaveId, IModbusTransport transport)
			: base(slaveId, transport)
		{ ;}

		/// <summary>
		/// Sends a multi-register write with the start address lowered by one, e.g. 800 goes out as
		/// 799; 0 wraps to 65535.
		/// </summary>
		public IModbusResponse WriteMultipleRegistersBLBug(ushort startAddress, ushort[] values)
		{
			IModbusResponse response;

			// Holding the lock across BeginRequest and EndRequest keeps the request and its reply
			// paired on the shared transport.
			lock (mTransportLock)
			{
				var modbusFunction = new Pac3120BlWriteMultipleRegistersRequest(
					mSlaveId, mResponseTimeout, (ushort) (startAddress - 1), values);
				IAsyncResult ar = mTransport.BeginRequest(modbusFunction, null);
				response = mTransport.EndRequest(ar);
			}
			return response;
		}
	}
}
