/*
 * Builds a Modbus read-file-record request (function 0x14) for a single sub-request of reference
 * type 6 and parses the reply into 16-bit words. The Parse overload that takes a stream also takes
 * the expected function and exception codes, so other codes can reuse the same parsing. The reply
 * is read in order: a header giving a function code and a length, then a sub-request length byte,
 * then that many bytes. The first of those bytes is dropped and the rest are paired, most
 * significant byte first. Any parse that ends in neither data nor an exception seeks the stream
 * back to where it started.
 */
using System;
using System.Linq;
using System.Text;

using log4net;

using System.IO;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
	/// <summary>
	/// Summary description for ReadFileRecord.
	/// </summary>
	internal class ReadFileRecord : ModbusRequest
	{
		protected const byte c_FunctionCode = 0x14;
		protected const byte c_ExceptionCode = 0x80 + c_FunctionCode;

		protected const byte c_ReferenceType = 0x06;
		/// <summary>
		/// 7 is the count of request bytes after this one: reference type 1, file number 2, record
		/// number 2, record length 2.
		/// </summary>
		protected const byte c_ByteCount = 0x07;

		// Public Constructor:
		public ReadFileRecord(byte slaveId, int responseTimeout, ushort fileNumber, ushort recordNumber, ushort recordLength)
			: base(slaveId, responseTimeout)
		{
			// GetBytes gives bytes in host order, and the frame writes index 1 before index 0. On
			// a little-endian host this is big-endian, so file number 0x0102 is sent as 01 02.
			Byte[] fileNumberBytes = BitConverter.GetBytes(fileNumber);
			Byte[] recordNumberBytes = BitConverter.GetBytes(recordNumber);
			Byte[] recordLengthBytes = BitConverter.GetBytes(recordLength);

			PduFrame = new byte[]
			{
				c_FunctionCode,
				c_ByteCount,
				c_ReferenceType,
				fileNumberBytes[1],
				fileNumberBytes[0],
				recordNumberBytes[1],
				recordNumberBytes[0],
				recordLengthBytes[1],
				recordLengthBytes[0],
			};
		}


		/// <summary>
		/// Should be overridden by derived Classes.
		/// </summary>
		/// <param name="currNetwork">TCP-Stream</param>
		/// <returns></returns>
		public override IModbusResponse Parse(WriteThroughStream currNetwork)
		{
			return Parse(currNetwork, c_FunctionCode, c_ExceptionCode);
		}

		public IModbusResponse Parse(IWriteThroughStream currNetwork, byte expectedFunctionCode, byte expectedExceptionCode)
		{
			IModbusResponse result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);

			network = currNetwork;
			bool revertParse = true;
			try
			{
				buffer = new byte[253];

				if (TryGetHeader(network, out var functionCode, out var newLength))
				{
					if (functionCode == expectedFunctionCode)    // first two bytes of response are same as request
					{
						var lengthInBytes = newLength;
						// The length from the header must cover at least NumberOfRegisters 16-bit
						// words; shorter replies are reported as corrupted without rewinding.
						if (lengthInBytes >= NumberOfRegisters * 2)
						{
							if(GetValuesOfNextSubRequest(network, lengthInBytes, out ushort[] values))
							{
								byte[] parsedPdu = new byte[readPosition];
								System.Array.Copy(buffer, parsedPdu, readPosition);
								result =
									new ModbusResponseWithData<ushort[]>(CallStateEnum.Finished, ModbusExceptionEnum.Ok,
										parsedPdu, values);
								revertParse = false;
							}
						}
						else
						{
							result =
								new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
						}
					}
					else if (functionCode == expectedExceptionCode)    // exception response
					{
						// In an exception reply the second header byte holds the exception code,
						// not a length.
						result =
							new ModbusResponse(expectedExceptionCode, (ModbusExceptionEnum)newLength);
						revertParse = false;
					}
					else
					{
						result =
							new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
					}
				}
			}
			catch (TimeoutException)
			{
				result = new ModbusResponse(CallStateEnum.Timeout, null);
			}
			catch (Exception exc)
			{
				logger.Error("Exception in ReadFileRecord.Parse(): ", exc);
				throw;
			}
			finally
			{
				if (revertParse)
				{
					// Hole den Stream nochmal in den Lese-Anfang zurueck
					int newPosition = 0 - readPosition;
					if (logger.IsDebugEnabled)
					{
						var msg = new StringBuilder();
						msg.Append(" Parse: ReadPosition: ");
						msg.Append(readPosition);
						msg.Append(" Seek: ");
						msg.Append(newPosition);
						logger.Debug(msg.ToString());
					}
					network.Seek(newPosition, SeekOrigin.Current);
					readPosition = 0;
				}
				network = null;
			}

			return result;
		}


		protected bool GetValuesOfNextSubRequest(IWriteThroughStream writeThroughStream, byte lengthInBytes, out ushort[] values)
		{
			values = null;
			if (!TryParseSubRequestHeader(writeThroughStream, out var subRequestLength))
				return false;
			// A zero length leaves no bytes to read, so the sub-request fails.
			if (subRequestLength == 0)
				return false;
			if (!TryGetValuesFromStream(writeThroughStream, subRequestLength, out byte[] replyBytes))
				return false;

			byte[] recordBytes = replyBytes.Skip(1).ToArray(); // see MachineInterface 2.2.3.1 (byte[0] contains length)
			subRequestLength--; // see MachineInterface 2.2.3.1

			// note: when transmitting 16bit words, the MSB comes first, then the LSB (big endian).
			values = new ushort[subRequestLength / 2 + subRequestLength % 2];
			// The word count rounds up for an odd byte count, and a missing low byte reads as 0.
			// For example, five data bytes 12 34 56 78 9A give 0x1234, 0x5678 and 0x9A00.
			for (int i = 0; i < values.Length; i++)
			{
				var index = i * 2;
				// byte order MSB + LSB => turn hence big endian into little endian format
				values[i] = (ushort)(recordBytes[index] * 256 + (index + 1 < recordBytes.Length ? recordBytes[index + 1] : 0));
			}
			return true;
		}

		/// <summary>
		/// Reads one byte as the sub-request length; if that read fails, the length is set to 0 and
		/// false is returned.
		/// </summary>
		protected bool TryParseSubRequestHeader(IWriteThroughStream writeThroughStream, out byte subRequestLength)
		{
			if (!TryGetValuesFromStream(writeThroughStream, 1, out byte[] requestLength))
			{
				subRequestLength = 0;
				return false;
			}
			subRequestLength = requestLength[0];
			return true;
		}
	}
}
