/*
 * Sends a one-byte Modbus request with function code 7 and parses the reply read from a
 * WriteThroughStream. A reply starting with 7 followed by one status byte becomes a finished
 * response carrying that byte and the raw bytes read. A reply starting with 135 followed by one
 * byte becomes a Modbus exception response. Unless one of these two replies is fully read, the
 * finally block seeks the stream back by the bytes consumed and zeroes readPosition, so the same
 * bytes can be read again.
 */
using System;
using System.Text;
using System.IO;


using log4net;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
	/// <summary>
	/// Summary description for ReadExceptionStatusRequest.
	/// </summary>
	public class ReadExceptionStatusRequest : ModbusRequest
	{
		private const byte functionCode = 7;
		/// <summary>
		/// 135 is 7 + 0x80, the function code with its high bit set.
		/// </summary>
		private const byte exceptionCode = 135;


		// Public Constructor:
		public ReadExceptionStatusRequest(byte slaveId, int responseTimeout)
			: base(slaveId, responseTimeout)
		{
			// A timeout of 0 marks the request as one that expects no reply.
			if (responseTimeout == 0) noResponse = true;
			else noResponse = false;

			PduFrame = new byte[]
			{
				functionCode
			};
		}


		/// <summary>
		/// Should be overridden by derived Classes.
		/// </summary>
		/// <param name="currNetwork">TCP-Stream</param>
		/// <returns></returns>
		public override IModbusResponse Parse(WriteThroughStream currNetwork)
		{
			IModbusResponse result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);

			network = currNetwork;
			// Stays true on corrupted, incomplete or timed-out reads and on rethrown exceptions,
			// so the finally block rewinds the stream in all those cases.
			bool revertParse = true;
			try
			{
				buffer = new byte[253];

				byte[] newFunCode = new byte[1];
				byte[] newLength = new byte[1];
				if (GetValues(1, out newFunCode))
				{
					// first two bytes of response are same as request
					if (newFunCode[0] == functionCode)
					{
						if (GetValues(1, out newLength))
						{
							// readPosition is the count of bytes taken from the stream in this
							// parse, so a good reply copies 2 bytes here: the function code and
							// the status byte.
							byte[] parsedData = new byte[readPosition];
							Array.Copy(buffer, parsedData, readPosition);
							result =
								new ModbusResponseWithData<byte>(CallStateEnum.Finished, ModbusExceptionEnum.Ok,
									parsedData, newLength[0]);
							revertParse = false;
						}
					}
					// exception response
					else if (newFunCode[0] == exceptionCode)
					{
						byte[] newExceptionCode = new byte[1];
						if (GetValues(1, out newExceptionCode))
						{
							result = new ModbusResponse(exceptionCode, (ModbusExceptionEnum)newExceptionCode[0]);
							revertParse = false;
						}
					}
					else
					{
						result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
					}
				} //else not all request bytes were read
			}
			catch (TimeoutException)
			{
				result = new ModbusResponse(CallStateEnum.Timeout, null);
			}
			catch (Exception exc)
			{
				logger.Error("Exception in ReadExeptionStatusRequest.Parse(): ", exc);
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
						StringBuilder msg = new StringBuilder();
						msg.Append(" Parse: ReadPosition: ");
						msg.Append(readPosition);
						msg.Append(" Seek: ");
						msg.Append(newPosition);
						logger.Debug(msg.ToString());
					}
					// A negative offset from the current position undoes every read since the
					// parse began; after 2 bytes read, this is Seek(-2).
					network.Seek(newPosition, SeekOrigin.Current);
					readPosition = 0;
				}
				// The stream is held only for the length of one parse.
				network = null;
			}

			return result;
		}
	}
}
