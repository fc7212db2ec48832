namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Tcp
{
	#region Using directives

	using System;

	using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;

	#endregion


	/// <summary>
	/// Class models the concept of a Modbus master using a Modbus-TCP driver via a 
	/// connection based transport. The transport can be any class
	/// derived from <seealso cref="Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Transport.ModbusTcpTransport"/>.
	/// </summary>
	public class ModbusTcpMaster : IModbusMaster, IDisposable
	{
		#region private fields

		/// <summary>
		/// dispose finalization test variable
		/// </summary>
		private bool disposed;

		/// <summary>
		/// Slave id of the master instance
		/// </summary>
		protected byte slaveId = 0;

		/// <summary>
		/// Transport class instance to be used
		/// </summary>
		protected IModbusTransport transport = null;


		/// <summary>
		/// transmission timeout
		/// </summary>
		protected int responseTimeout = 4000;

		/// <summary>
		/// master protection lock
		/// </summary>
		protected object transportLock = new object();

		#endregion


		/// <summary>
		/// Standard constructor, which requires valid slave ID and transport instance.
		/// </summary>
		/// <param name="slaveId"> Slave ID </param>
		/// <param name="transport"> the transport instance to be used </param>
		public ModbusTcpMaster(byte slaveId, IModbusTransport transport)
		{
			// Neither argument is checked. A null transport only fails at the first request, with
			// a NullReferenceException.
			this.slaveId = slaveId;
			this.transport = transport;
		}

		#region IModbusMaster Members

		#region Properties

		/// <summary>
		/// Returns the transport instance used by the master instance for communication.
		/// </summary>
		public IModbusTransport Transport
		{
			// Returns null once the master has been disposed.
			get
			{
				return transport;
			}
		}

		/// <summary>
		/// Response timeout for a request.
		/// </summary>
		public int ResponseTimeout
		{
			get
			{
				return responseTimeout;
			}

			// Not range checked. Each request copies the value when it is built, so a change only
			// affects requests started afterwards.
			set
			{
				responseTimeout = value;
			}
		}

		/// <summary>
		/// Slave id of the master instance.
		/// </summary>
		public byte SlaveId
		{
			get
			{
				return slaveId;
			}
		}

		#endregion

		/// <summary>
		///     This function code is used to read the contents of a contiguous block 
		///     of holding registers in a remote device. The Read Holding Registers 
		///     request specifies the starting register address and the number of registers. 
		///     Registers are addressed starting at zero. Therefore registers number 1-16 are 
		///     addressed as 0-15.
		/// </summary>
		/// <param name="startAddress">Address to begin reading.</param>
		/// <param name="numOfValues">Number of registers to read.</param>
		/// <returns> 16 Bit values of the holding register beginning with address 0.</returns>
		public IModbusResponseWithData<UInt16[]> ReadHoldingRegisters(
			UInt16 startAddress,
			UInt16 numOfValues)
		{
			IModbusResponse modbusResponse;
			IAsyncResult asyncr;
			// The lock spans BeginRequest through EndRequest, so a master has one request in
			// flight at a time and calls from other threads queue here. If EndRequest throws, the
			// lock is released and the exception reaches the caller.
			lock (transportLock)
			{
				asyncr = transport.BeginRequest(
					new Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions.ReadHoldingRegistersRequest(slaveId, responseTimeout, startAddress, numOfValues),
					null);
				modbusResponse = transport.EndRequest(asyncr);
			}
			// Only a Finished call is cast to the typed response, so the transport must return
			// data-carrying responses for finished reads. Any other state is wrapped with null
			// data, so callers must check CallState before reading the data.
			if (modbusResponse.CallState == CallStateEnum.Finished)
			{
				return (IModbusResponseWithData<UInt16[]>)modbusResponse;
			}
			return new ModbusResponseWithData<UInt16[]>(modbusResponse, null);
		}

		/// <summary>
		/// Function code is used to write a block of contiguous registers in a remote device
		/// </summary>
		/// <param name="startAddress">Address to begin writing values</param>
		/// <param name="values"> Values to be be written</param>
		public IModbusResponse WriteMultipleRegisters(UInt16 startAddress, UInt16[] values)
		{
			IModbusResponse modbusResponse;
			IAsyncResult asyncr;
			lock (transportLock)
			{
				asyncr = transport.BeginRequest(
					new WriteMultipleRegistersRequest(slaveId, responseTimeout, startAddress, values),
					null);
				// if any exception is thrown by the transport level it is re thrown 
				// by this method: up to the caller to handle this case.
				modbusResponse = transport.EndRequest(asyncr);
			}

			return modbusResponse;
		}

		/// <summary>
		/// Function code is used to write a block of contiguous registers in a remote device
		/// </summary>
		/// <param name="startAddress">Address to begin writing values</param>
		/// <param name="values"> Values to be be written</param>
		public IModbusResponse WriteMultipleRegistersNoResponse(UInt16 startAddress, UInt16[] values)
		{
			IModbusResponse modbusResponse;
			IAsyncResult asyncr;
			lock (transportLock)
			{
				// Same as WriteMultipleRegisters, except that the request carries a timeout of 0
				// instead of responseTimeout.
				asyncr = transport.BeginRequest(
					new WriteMultipleRegistersRequest(slaveId, 0, startAddress, values),
					null);
				modbusResponse = transport.EndRequest(asyncr);
			}

			return modbusResponse;
		}



		/// <summary>
		/// Coil reads and writes are not offered by this master. Every coil method throws
		/// NotSupportedException.
		/// </summary>
		public IModbusResponseWithData<bool[]> ReadCoils(
			UInt16 startAddress,
			UInt16 numOfValues)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// This function code is used to read from 1 to 2000 contiguous status of  
		/// discrete inputs in a remote device. 
		/// </summary>
		/// <param name="startAddress">Address to begin reading.</param>
		/// <param name="numOfValues">Number of discrete inputs to read.</param>
		/// <returns> Values of the discrete inputs beginning with the start address.</returns>
		public IModbusResponseWithData<bool[]> ReadDiscreteInputs(
			UInt16 startAddress,
			UInt16 numOfValues)
		{
			IModbusResponse modbusResponse;
			IAsyncResult asyncr;
			lock (transportLock)
			{
				asyncr = transport.BeginRequest(
					new Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions.ReadDiscreteInputsRequest(slaveId, responseTimeout, startAddress, numOfValues),
					null);
				modbusResponse = transport.EndRequest(asyncr);
			}
			// Same Finished or null-data rule as ReadHoldingRegisters.
			if (modbusResponse.CallState == CallStateEnum.Finished)
			{
				return (IModbusResponseWithData<bool[]>)modbusResponse;
			}
			return new ModbusResponseWithData<bool[]>(modbusResponse, null);
		}

		/// <summary>
		/// This function code is used to read from 1 to approx. 125 contiguous input registers 
		/// in a remote device. 
		/// </summary>
		/// <param name="startAddress">Address to begin reading.</param>
		/// <param name="numOfValues">Number of registers to read.</param>
		/// <returns> 16 Bit values of the input registers beginning with the start address.</returns>
		public IModbusResponseWithData<UInt16[]> ReadInputRegisters(
			UInt16 startAddress,
			UInt16 numOfValues)
		{
			IModbusResponse modbusResponse;
			IAsyncResult asyncr;
			lock (transportLock)
			{
				asyncr = transport.BeginRequest(
					new Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions.ReadInputRegistersRequest(slaveId, responseTimeout, startAddress, numOfValues),
					null);
				modbusResponse = transport.EndRequest(asyncr);
			}
			// Same Finished or null-data rule as ReadHoldingRegisters.
			if (modbusResponse.CallState == CallStateEnum.Finished)
			{
				return (IModbusResponseWithData<UInt16[]>)modbusResponse;
			}
			return new ModbusResponseWithData<UInt16[]>(modbusResponse, null);
		}

		public IModbusResponse WriteSingleCoil(
			UInt16 address,
			bool value)
		{
			throw new NotSupportedException();
		}

		public IModbusResponse WriteSingleCoilNoResponse(
			UInt16 address,
			bool value)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		///     Function code is used to write a single holding register in a remote device.
		/// </summary>
		/// <remarks>
		///     Invalid register addresses are silently ignored, therefore response message is not verified 
		///     as it would be very computing intensive to cross check.
		/// </remarks>
		/// <param name="address">Address to write.</param>
		/// <param name="value">Value to be be written.</param>
		public IModbusResponse WriteSingleRegister(UInt16 address, UInt16 value)
		{
			IModbusResponse modbusResponse;
			IAsyncResult asyncr;
			lock (transportLock)
			{
				asyncr = transport.BeginRequest(
					new Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions.WriteSingleRegisterRequest(slaveId, responseTimeout, (UInt16)address, value),
					null);
				modbusResponse = transport.EndRequest(asyncr);
			}
			return modbusResponse;
		}

		/// <summary>
		///     Function code is used to write a single holding register in a remote device.
		/// </summary>
		/// <remarks>
		///     Invalid register addresses are silently ignored, therefore response message is not verified 
		///     as it would be very computing intensive to cross check.
		/// </remarks>
		/// <param name="address">Address to write.</param>
		/// <param name="value">Value to be be written.</param>
		public IModbusResponse WriteSingleRegisterNoResponse(UInt16 address, UInt16 value)
		{
			IModbusResponse modbusResponse;
			IAsyncResult asyncr;
			lock (transportLock)
			{
				// Differs from WriteSingleRegister only in passing 0 as the request timeout.
				asyncr = transport.BeginRequest(
					new Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions.WriteSingleRegisterRequest(slaveId, 0, (UInt16)address, value),
					null);
				modbusResponse = transport.EndRequest(asyncr);
			}
			return modbusResponse;
		}

		/// <summary>
		///     Function code is used to write a block of contiguous coils.
		/// </summary>
		/// <param name="startAddress">Address to begin writing values.</param>
		/// <param name="values"> Values to be be written.</param>
		public IModbusResponse WriteMultipleCoils(UInt16 startAddress, bool[] values)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		///     Function code is used to write a block of contiguous coils.
		/// </summary>
		/// <remarks>
		///     Because of the no response nature of the mehtod the status of the coil to be set is not verified.
		/// </remarks>        
		/// <param name="startAddress">Address to begin writing values.</param>
		/// <param name="values"> Values to be be written.</param>
		public IModbusResponse WriteMultipleCoilsNoResponse(UInt16 startAddress, bool[] values)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// objectID and category go to the request unchanged. On success the data is one byte array
		/// per returned object, and in any other call state the data is null.
		/// </summary>
		public IModbusResponseWithData<System.Collections.Generic.IList<byte[]>> ReadDeviceIdentification(byte objectID, byte category)
		{
			IModbusResponse modbusResponse;
			IAsyncResult asyncr;
			lock (transportLock)
			{
				asyncr = transport.BeginRequest(
					new ReadDeviceIdentificationRequest(slaveId, responseTimeout, objectID, category),
					null);
				modbusResponse = transport.EndRequest(asyncr);
			}
			if (modbusResponse.CallState == CallStateEnum.Finished)
			{
				return (IModbusResponseWithData<System.Collections.Generic.IList<byte[]>>)modbusResponse;
			}
			return new ModbusResponseWithData<System.Collections.Generic.IList<byte[]>>(modbusResponse, null);
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Dispose of contained assets.
		/// </summary>
		/// <remarks>
		///     finalization is not required, since the only disposable member, the transport, does all relevant resource release.
		/// </remarks>
		public void Dispose()
		{
			Dispose(true);

			// This call to GC.SuppressFinalize is required, since we do not 
			// implement a finalizer.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Implementation for standard IDisposable best practice for of Dispose Pattern
		/// </summary>
		/// <param name="disposing">
		///     An explicit call will dispose all elements, 
		///     a call from the finalizer only unmanaged resources.
		/// </param>
		protected void Dispose(bool disposing)
		{
			// The flag makes repeated Dispose calls a no-op, so the transport is disposed at most
			// once.
			if (!this.disposed)
			{
				if (disposing)
				{
					// Get rid of attached used transport
					if (transport != null)
					{
						transport.Dispose();
					}
				}
				// The transport is cleared on both paths. After disposal every request method
				// fails with a NullReferenceException on the transport.
				transport = null;
				disposed = true;
			}
		}
		#endregion
	}
}
