/*
 * Sends a one-byte Modbus request with function code 17 and parses the reply from a
 * WriteThroughStream. The reply begins with a header of function code and length. A matching code
 * reads that many payload bytes and returns them together with the raw bytes read. Code 145
 * instead treats the length byte as the exception code. Any other outcome, including a timeout,
 * seeks the stream back by the bytes consumed.
 */
using System;
using System.Text;
using System.IO;


using log4net;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
	/// <summary>
	/// Summary description for ReportSlaveIdRequest.
	/// </summary>
	public class ReportSlaveIdRequest : ModbusRequest
	{
		private const byte functionCode = 17;
		/// <summary>
		/// 145 is 17 + 0x80, the function code with its high bit set.
		/// </summary>
		private const byte exceptionCode = 145;


		/// <summary>
		/// Constructor
		/// </summary>
		public ReportSlaveIdRequest(byte slaveId, int responseTimeout)
			: base(slaveId, responseTimeout)
		{
			// A timeout of 0 marks the request as one that expects no reply.
			if (responseTimeout == 0) noResponse = true;
			else noResponse = false;

			PduFrame = new byte[] { functionCode };
		}

		/// <summary>
		/// Parse
		/// </summary>
		/// <param name="currNetwork"></param>
		/// <returns></returns>
		public override IModbusResponse Parse(WriteThroughStream currNetwork)
		{
			IModbusResponse result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);

			network = currNetwork;
			bool revertParse = true;
			try
			{
				buffer = new byte[253];
				if (GetHeader(out byte newFunCode, out byte newLength))
				{

					if (newFunCode == functionCode)
					{
						// The header's length byte sets the payload size; a length of 4 reads four
						// more bytes into parsedData, while data copies everything read so far in
						// this parse.
						if (GetValues(newLength, out byte[] parsedData))
						{
							var data = new byte[readPosition];
							Array.Copy(buffer, data, readPosition);
							result =
								new ModbusResponseWithData<byte[]>(CallStateEnum.Finished, ModbusExceptionEnum.Ok,
									data, parsedData);
							revertParse = false;
						}
					}
					// exception response
					else if (newFunCode == exceptionCode)
					{
						result = new ModbusResponse(exceptionCode, (ModbusExceptionEnum)newLength);
						revertParse = false;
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
				logger.Error("Exception in ReportSlaveId.Parse(): ", exc);
				throw;
			}
			finally
			{
				// Rewinding on any unfinished parse lets the bytes already consumed be read again
				// from the start.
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
					((WriteThroughStream)network).Seek(newPosition, SeekOrigin.Current);
					readPosition = 0;
				}
				network = null;
			}

			return result;
		}
	}
}
