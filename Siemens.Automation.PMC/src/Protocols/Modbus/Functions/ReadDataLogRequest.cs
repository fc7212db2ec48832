using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Siemens.Automation.PMC.Utils.Converter;

using log4net;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
	/// <summary>
	/// Represents a Modbus request thats reading the system's data log. 
	/// </summary>
    public class ReadDataLogRequest : ModbusRequest
    {
		private const byte FUNCTION_CODE = 0x64;				// see MachineInterface 2.2.3.1 (function code)
		private const byte EXCEPTION_CODE = FUNCTION_CODE + 0x80;// see MachineInterface 2.2.3.1  (exception code)
		private const byte DATA_LOG_SELECTOR = 0x00;			// see MachineInterface 2.2.9.1 (data log selector)

		#region data

		#region public class Result

		/// <summary>
		/// Represents the result of the <see cref="ReadDataLogRequest"/> request.
		/// </summary>
		public class Result
		{
			private readonly uint m_StartOid;		// see MachineInterface 2.2.3.1 
			private readonly List<byte[]> m_Records;// see MachineInterface 2.2.3.1

			/// <summary>
			/// Initializes a new instance of the <see cref="Result"/> class.
			/// </summary>
			/// <param name="startOid">The start oid of the returned data log records.</param>
			/// <param name="records">The data log records.</param>
			public Result(uint startOid, List<byte[]> records)
			{
				m_StartOid = startOid;
				m_Records = records;
			}

			/// <summary>
			/// Gets the records of the data log.
			/// </summary>
			public List<byte[]> Records => m_Records;

			/// <summary>
			/// Gets the start oid of the returned data log records.
			/// </summary>
			public uint StartOid => m_StartOid;
		}

		#endregion

		#endregion

		#region construction

		/// <summary>
		/// Initializes a new instance of the <see cref="ReadDataLogRequest"/> class.
		/// </summary>
		/// <param name="slaveId">The slaveId</param>
		/// <param name="responseTimeout">The response timeout</param>
		/// <param name="dataLogId">The data log id</param>
		/// <param name="startOID">The start oid</param>
		/// <param name="numberOfRecords">The number of records to read</param>
		public ReadDataLogRequest(byte slaveId, int responseTimeout, byte dataLogId, uint startOID, byte numberOfRecords) : base(slaveId, responseTimeout)
		{
			this.PduFrame = new byte[8];

			this.PduFrame[0] = FUNCTION_CODE;
			this.PduFrame[1] = dataLogId;
			this.PduFrame[2] = DATA_LOG_SELECTOR;
			// The start OID fills bytes 3 to 6 big-endian, and the record count goes in the last
			// byte.
			BigEndianConverter.GetBytes(startOID).ToArray().CopyTo(this.PduFrame, 3);
			this.PduFrame[7] = numberOfRecords;
		}

		#endregion

		#region public methods

		/// <summary>
		/// Gets the number of registers.
		/// </summary>
		/// <value>
		/// The number of registers.
		/// </value>
		public override int NumberOfRegisters => 0;

		/// <summary>
		/// Parses the specified content
		/// </summary>
		/// <param name="currNetwork">The content to parse.</param>
		/// <returns>The parsed request.</returns>
		public override IModbusResponse Parse(WriteThroughStream currNetwork)
		{
			this.network = currNetwork;
			this.buffer = new byte[253];
			IModbusResponse result = null;

			try
			{
				if (this.GetValues(2, out var header))
				{
					// exception response
					if (header[0] == EXCEPTION_CODE)
					{
						result = new ModbusResponse(CallStateEnum.ModbusException, (ModbusExceptionEnum)header[1], header);
					}
					// valid request
					else if (header[0] == FUNCTION_CODE)
					{
						var reply = header[1]; // get the byte count
						// More than six bytes are needed, because byte 6 holds the record count
						// and bytes 2 to 5 hold the start OID.
						if (this.GetValues(reply, out var recordData) && recordData != null && recordData.Length > 6)
						{
							var numberOfRecords = recordData[6];
							var records = new List<byte[]>();
							var offset = 7;
							var recordsComplete = true;

							for (int i = 0; i < numberOfRecords; i++)
							{
								// A zero size byte or running past the data counts as truncation,
								// and the reply is reported as corrupted.
								if (offset >= recordData.Length || recordData[offset] == 0)
								{
									recordsComplete = false;
									break;
								}
								// For example, a size byte of 5 means 4 bytes of record data.
								var length = recordData[offset] - 1; // size field is part of the byte length (- 1 to get pure record size)
								if (length > recordData.Length - offset - 1)
								{
									recordsComplete = false;
									break;
								}
								var record = new byte[length];
								Array.Copy(recordData, offset + 1, record, 0, length); // copy but skip size byte

								records.Add(record);
								// Moves past the size byte and its record to reach the next size
								// byte.
								offset += length + 1; // set offset to next record
							}

							// note: 
							//   - byte order MSB +LSB, zero terminated string; 
							//   - add byte offset (databuffer[13] = startOID[0]; databuffer[14] = startOID[1]])
							//   - turn hence big endian into little endian format
							if (recordsComplete)
							{
								var startOid = BigEndianConverter.ToUInt32(recordData, 2);

								result = new ModbusResponseWithData<Result>(
									new ModbusResponse(CallStateEnum.Finished, this.ParsedResponsePdu), 
									new Result(startOid, records));
							}
						}
					}
				}
			}
			catch (TimeoutException)
			{
				result = new ModbusResponse(CallStateEnum.Timeout, null);
			}
			finally
			{
				this.network = null;
			}
			
			// A null result, whether from an exception-free failed parse or from incomplete
			// records, becomes CorruptedDataReceived; the PDU is included only when bytes were
			// read.
			return result ?? new ModbusResponse(CallStateEnum.CorruptedDataReceived, this.readPosition == 0 ? null : this.ParsedResponsePdu);
		}

		#endregion

		#region private methods

		/// <summary>
		/// A new copy of the bytes consumed so far is returned on each access.
		/// </summary>
		private byte[] ParsedResponsePdu
		{
			get
			{
				var result = new byte[this.readPosition];
				Array.Copy(this.buffer, result, this.readPosition);
				return result;
			}
		}

		#endregion
	}
}
