using System;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Serial;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Modbus
{
	/// <summary>
	/// Nearly a normal modbus master, except for some changes due to bugs in the PAC3100 firmware.
	/// </summary>
	/// <remarks>
	/// While every write request will be answered correctly (echo of address and quantity of written
	/// registers[0006h]), the PAC3100 is not capable of handling WriteMultipleRegistersRequests as specified.
	/// This class provides WriteMultipleRegistersBLBug(), which sends the request with the start address
	/// decremented by one.
	/// </remarks>
	public class Pac3120ModbusSerialMaster : ModbusSerialMaster, IPac3120ModbusMaster
	{
		#region construction and initialization

		/// <summary>
		/// Constructor for ModbusSerialMaster. 
		/// </summary>
		/// <param name="slaveId">the ID of the slave which will be called</param>
		/// <param name="transport">the ModbusTransport object.</param>
		public Pac3120ModbusSerialMaster(byte slaveId, IModbusTransport transport)
			: base(slaveId, transport)
		{ ;}

		#endregion

		#region IModbusMaster implementation

		/// <summary>
		/// Writes multiple registers to a slave.
		/// </summary>
		/// <param name="startAddress">First register to write to.</param>
		/// <param name="values">Register values to write to starting at startAddress.</param>
		/// <returns>a IModbusResponse object (call state, bytes written, modbus error response).</returns>
		public IModbusResponse WriteMultipleRegistersBLBug (ushort startAddress, ushort[] values)
		{
			IModbusResponse response;

			// The lock keeps Begin/EndRequest pairs from different threads from interleaving on
			// the shared transport.
			lock (mTransportLock)
			{
				// The address is lowered by one before sending, so a start address of 0 wraps to
				// 65535.
				IAsyncResult ar = mTransport.BeginRequest(
					new Pac3120BlWriteMultipleRegistersRequest(this.mSlaveId, this.mResponseTimeout, (ushort)(startAddress-1), values),
                    null);
				response = mTransport.EndRequest(ar);
			}
			return response;
		}
		#endregion
	}
}
