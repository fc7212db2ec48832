namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Modbus
{
	using System;
	using System.Text;

	using Protocols.Modbus;
	using Protocols.Modbus.Functions;

	///<summary>
	/// Despite of the official Modbus documentation, MODBUS messages on PAC3100
	/// can only handle a start-address, bytecount, value and lrc without any additional information.
	/// This destinguishes the PAC3100 from standard Modbus. This special handling is encapsulated in this class.
	///</summary>
	public class Pac3120BlWriteMultipleRegistersRequest : ModbusRequest
	{
		private const byte functionCode = 0x10;
		/// <summary>
		/// Modbus marks an exception reply by setting the high bit of the function code, so 0x10
		/// comes back as 0x90.
		/// </summary>
		private const byte exceptionCode = functionCode + 0x80;
		private const int MaxNumberOfRegisterToWrite = 123;

		public Pac3120BlWriteMultipleRegistersRequest(byte slaveId, int responseTimeout, ushort startAddress, ushort[] values)
			: base(slaveId, responseTimeout)
		{
			// The limit keeps the byte count in pdu[5] within one byte: 123 registers give 246
			// bytes.
			if (values.Length > MaxNumberOfRegisterToWrite)
			{
				throw new ArgumentOutOfRangeException("values", String.Format
					("The maximum number of registers to be written (which is {0}) was exceeded.", MaxNumberOfRegisterToWrite));
			}

			// A zero timeout means the request is sent without waiting for a reply.
			noResponse = responseTimeout == 0;

			// Create the object array
			byte[] pdu = new byte[6 + 2 * values.Length];
			pdu[0] = functionCode;
			// Address and quantity are written high byte first, e.g. 0x0321 gives 0x03 then 0x21.
			pdu[1] = (byte)(startAddress / 256);
			pdu[2] = (byte)(startAddress % 256);
			pdu[3] = (byte)(values.Length / 256);
			pdu[4] = (byte)(values.Length % 256);
			// The byte count is two per register, so 3 values give 6 here and a 12-byte PDU.
			pdu[5] = (byte)(2 * values.Length);

			int index = 6;
			foreach (ushort currentValue in values)
			{
				pdu[index] = (byte)(currentValue / 256);
				index++;
				pdu[index] = (byte)(currentValue % 256);
				index++;
			}

			PduFrame = pdu;
		}
		#region IModbusFunction

		///<summary>
		/// Parses the response of the current WriteMultipleRegisters() request.
		///</summary>
		///<returns>a IModbusResponse object (call state, bytes written, modbus error response) representing the
		///response of the required WriteMultipleRegistersRequest called.</returns>
		public override IModbusResponse Parse(WriteThroughStream currNetwork)
		{
			IModbusResponse response = new ModbusResponse(CallStateEnum.CorruptedDataReceived);
			network = currNetwork;
            // Stays true on every path that does not produce a valid reply, so the stream is
            // rewound to where this parse started.
            bool forceReadPositionReset = true;

			try
			{
				buffer = new byte[253];

				byte currFunctionCode, exception;
				if (GetHeader(out currFunctionCode, out exception))
				{
					if (currFunctionCode != functionCode)
					{
						if (currFunctionCode == exceptionCode)
						{
							response = new ModbusResponse(exceptionCode, (ModbusExceptionEnum)exception);
                            forceReadPositionReset = false;
						}
						else
						{
							response = new ModbusResponse(CallStateEnum.CorruptedDataReceived);
						}
					}
					else
					{
						if (CheckAddressRegisters())
						{
							// Create the object array and fill it (function and to be written bytes no.)
							var pdu = new byte[readPosition];
							Array.Copy(buffer, pdu, readPosition);

							response = new ModbusResponse(CallStateEnum.Finished, pdu);
                            forceReadPositionReset = false;
						}
					}
				}
			}
			catch (TimeoutException)
			{
				response = new ModbusResponse(CallStateEnum.Timeout);
			}
			catch (Exception e)
			{
				logger.Error("Exception in WriteMultipleRegistersRequest.Parse(): ", e);
				throw;
			}
			finally 
			{ 
                if (forceReadPositionReset)
			    {
				    // Seeking back by the bytes consumed lets another parser re-read the same
				    // data.
				    var howMuchToSeek = (0 - readPosition);
				    if (logger.IsDebugEnabled)
				    {
					    var buildup = new StringBuilder();
					    buildup.Append(" Parse: ReadPosition: ");
					    buildup.Append(readPosition);
					    buildup.Append(" Seek: ");
					    buildup.Append(howMuchToSeek);
					    logger.Debug(buildup.ToString());
				    }
				    network.Seek(howMuchToSeek, System.IO.SeekOrigin.Current);
				    readPosition = 0;
				}
				this.network = null;
			}

			return response;
		}

		private bool CheckAddressRegisters()
		{
			// Reads exactly three more bytes after the header, looping because Read may return
			// fewer than asked.
			int alreadyRead = 3;
			int actuallyRead = 0;

			try
			{
				while ((alreadyRead) > 0)
				{
					int lastRead = network.Read(buffer, readPosition + actuallyRead, alreadyRead);
					if (lastRead == 0)
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("CheckAddressRegisters: stream closed.");
						}
						return false;
					}
					actuallyRead += lastRead;
					alreadyRead -= lastRead;
				}
			}
			finally
			{
				// Runs even when Read throws, so the rewind in Parse covers partial reads too.
				readPosition += actuallyRead;
			}

			// Only bytes 1 and 2, the echoed start address, are compared; byte 0 is the function
			// code, already checked.
			for (int i = 1; i < 3; i++)
			{
				if (PduFrame[i] != buffer[i])
				{
					return false;
				}
			}

			return true;
		}
		#endregion
	}
}
