using System;
using System.Linq;

using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
	/// <summary>
	/// Represents a Modbus request thats initialising a write file command.
	/// </summary>
	public class InitWriteFileRequest : ModbusRequest
	{
		private const byte functionCode = 0x6c;
		/// <summary>
		/// The exception reply code is 0x6c + 0x80 = 0xEC.
		/// </summary>
		private const byte exceptionCode = functionCode + 0x80;
		private const byte opCode = 0x03;
		private const ushort fileType = 0x0000;

		/// <summary>
		/// Initializes a new instance of the <see cref="InitWriteFileRequest"/> class.
		/// </summary>
		/// <param name="slaveId">The slave id</param>
		/// <param name="responseTimeout">The response timeout</param>
		/// <param name="fileId">The id of the file to write.</param>
		/// <param name="fileSize">The size of the file to write.</param>
		public InitWriteFileRequest(byte slaveId, int responseTimeout, SystemFileFileId fileId, uint fileSize) : base(slaveId, responseTimeout)
		{
			var fileIdBytes = fileId.ToByteArray();
			// Reversing the little-endian bytes sends the size big-endian; for example, 0x00001234
			// is sent as 00 00 12 34.
			var fileSizeBytes = BitConverter.GetBytes(fileSize).Reverse().ToArray();
			var fileTypeBytes = BitConverter.GetBytes(fileType).Reverse().ToArray();

			PduFrame = new[]
			{
				functionCode,
				opCode,
				fileTypeBytes[0], fileTypeBytes[1],
				fileIdBytes[0], fileIdBytes[1],
				fileSizeBytes[0], fileSizeBytes[1], fileSizeBytes[2],  fileSizeBytes[3]
			};
		}

		/// <summary>
		/// Gets the number of registers.
		/// </summary>
		/// <value>
		/// The number of registers.
		/// </value>
		public override int NumberOfRegisters => 0;

		/// <summary>
		/// Parses the specified cotent.
		/// </summary>
		/// <param name="currNetwork">The content to parse.</param>
		/// <returns>The request's response</returns>
		public override IModbusResponse Parse(WriteThroughStream currNetwork)
		{

			network = currNetwork;
			try
			{
				buffer = new byte[253];

				// Reads the function code together with the next byte, which holds the exception
				// code in an exception reply.
				if (!GetValues(2, out var openCode))
					return new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);

				byte[] values;
				switch (openCode[0])
				{
					case functionCode:
						// A normal reply carries six more bytes.
						if (!GetValues(6, out values))
							return new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
						break;
					case exceptionCode:
						return new ModbusResponse(CallStateEnum.ModbusException, (ModbusExceptionEnum)openCode[1], openCode);
					default:
						return new ModbusResponse(CallStateEnum.CorruptedDataReceived, openCode);
				}

				var parsedData = new byte[readPosition];
				Array.Copy(buffer, parsedData, readPosition);
				return new ModbusResponseWithData<byte[]>(CallStateEnum.Finished, ModbusExceptionEnum.Ok, parsedData, values);
			}
			catch (TimeoutException)
			{
				return new ModbusResponse(CallStateEnum.Timeout, null);
			}
			catch (Exception exc)
			{
				logger.Error("Exception in InitWriteFileRequest.Parse(): ", exc);
				throw;
			}
		}
	}
}
