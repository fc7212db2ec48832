/*
 * Builds and parses a custom Modbus request with function code 100 that asks the device for
 * records of one data-log object, chosen by an object id. The constructor fixes the eight-byte PDU
 * once. Parse is then handed the network stream. It checks the header through the base class and,
 * on a matching function code, reads a record header with GetNumberOfRecords and each
 * length-prefixed object with GetValues. Both helpers fill the inherited buffer at the inherited
 * readPosition and advance it as bytes arrive. That lets Parse rewind the stream by exactly
 * readPosition bytes whenever it leaves without setting seek to false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Helpers.Converter;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util;
using log4net;
using Siemens.Automation.PMC.Base.Driver.Util;


namespace Siemens.Automation.PMC.Driver.PAC4200.Actions.CustomModbusFunctions
{
    class PAC4200EventMemoryRequest : ModbusRequest
    {
        /// <summary>
        /// Sent as the first PDU byte and compared with the function code that GetHeader returns.
        /// </summary>
        private const byte functionCode = 100; //0x64
        /// <summary>
        /// 228 is 100 + 128, which is functionCode with its top bit set.
        /// </summary>
        private const byte exceptionCode = 228; //0xE4
        /// <summary>
        /// dataLogIdentifier and dataIdentifier are the second and third PDU bytes, the same for
        /// every request built here.
        /// </summary>
        private const byte dataLogIdentifier = 1;
        private const byte dataIdentifier = 0;

        /// <summary>
        /// The PDU is functionCode, dataLogIdentifier, dataIdentifier, the four objectId bytes,
        /// then numberOfRecords: eight bytes in all. slaveId and responseTimeout only go to the
        /// base constructor.
        /// </summary>
        public PAC4200EventMemoryRequest(byte slaveId, int responseTimeout, uint objectId, byte numberOfRecords)
            : base(slaveId, responseTimeout)
        {
            BigEndianConverter bigEndianTypeConverter = new BigEndianConverter();
            // The cast throws InvalidCastException if the converter returns another type. Indices
            // 0 to 3 go into the PDU in index order, so the wire order of objectId is the order
            // BigEndianByteArray holds.
            BigEndianByteArray objectIdBytes = (BigEndianByteArray)bigEndianTypeConverter.ConvertFrom(objectId);

            PduFrame = new byte[] { functionCode, dataLogIdentifier, dataIdentifier, 
                            objectIdBytes[0], objectIdBytes[1], objectIdBytes[2], objectIdBytes[3], numberOfRecords};
        }
        
		/// <summary>
		/// Returns CorruptedDataReceived unless a branch replaces it with one of three responses:
		/// Finished with the raw bytes and decoded objects, an exception response, or Timeout.
		/// Other exceptions are logged and rethrown after the finally block has rewound the stream.
		/// </summary>
		public override IModbusResponse  Parse(WriteThroughStream currNetwork)
		{
			IModbusResponse response = new ModbusResponse(CallStateEnum.CorruptedDataReceived);
			// The helpers below read through this field, so it must be set before any of them
			// runs.
			this.network = currNetwork;
			// Stays true on every path that leaves before a switch branch clears it: a failed
			// header, a failed helper read, a timeout or an exception.
			bool seek = true; // seek to network stream only if we registered a valid response
			try
			{
                // A fresh 253-byte buffer is made on every call. GetValues checks object lengths
                // against this size, so it caps how large a response can be.
                buffer = new byte[253];
				byte functionCode;
				byte byteAfterFunctionCode;

                // On failure the initial CorruptedDataReceived response is returned, and the
                // finally block rewinds whatever was read.
                if (!base.GetHeader(out functionCode, out byteAfterFunctionCode))
					return response; 

				switch (functionCode)
				{
                    case PAC4200EventMemoryRequest.functionCode:
						Byte noRecords = byteAfterFunctionCode; //byte after function code is the expected response length (RESPONSE_LENGTH in manual)

						// The out parameter overwrites noRecords, so the count used below is the
						// byte read from the buffer.
						if (!GetNumberOfRecords(byteAfterFunctionCode, out noRecords))
							break;

						IList<byte[]> values;

						// On false the case breaks with seek still true, so the bytes consumed so
						// far are given back to the stream.
						if (!GetValues(noRecords, out values))
							break;

						
						// The first readPosition bytes of buffer are kept as the raw response data
						// next to the decoded list.
						byte[] valuesBuffer = new byte[readPosition];

						Array.Copy(buffer, valuesBuffer, readPosition);

						response = new ModbusResponseWithData<IList<byte[]>>(CallStateEnum.Finished, 0, valuesBuffer, values);
						seek = false; // we registered a valid response - do not seek

						break;

					// Error in the response header. (FunctionCode with MSB set to 1)
					case PAC4200EventMemoryRequest.exceptionCode:
						// The byte after the exception code is cast to ModbusExceptionEnum and
						// carried as the device's error reason.
						response = new ModbusResponse(
							PAC4200EventMemoryRequest.exceptionCode, (ModbusExceptionEnum)byteAfterFunctionCode);
						seek = false; // we registered a valid response - do not seek
						break;

					default:
						// Any other function code ends as corrupted data without a rewind, so
						// those bytes stay consumed.
						response = new ModbusResponse(CallStateEnum.CorruptedDataReceived);
						seek = false; // we registered a valid response - do not seek
						break;
				}
			}
			catch (TimeoutException)
			{
				// Make modbusdriver to call us again.
				response = new ModbusResponse(CallStateEnum.Timeout);
			}
			catch (Exception ex)
			{
				logger.Error("Exception in ReadHoldingRegistersRequest.Parse(): ", ex);
				throw;
			}
			finally
			{
				// Seeks back by readPosition relative to the current position. For example, after
				// 12 bytes and a timeout it seeks -12, so the next Parse call reads the same bytes
				// again. readPosition is then reset to 0.
				if(seek)
				{
					long seekResult = -readPosition;
					if (logger.IsDebugEnabled)
					{
						StringBuilder sb = new StringBuilder();
						sb.Append(" Parse: ReadPosition: "); 
						sb.Append(readPosition);
						sb.Append(" Seek: ");
						sb.Append( seekResult);
						logger.Debug(sb.ToString());
					}              
					network.Seek(seekResult, System.IO.SeekOrigin.Current);
					readPosition = 0;
				}
				// Cleared on every exit, so network is only valid while Parse runs.
				network = null;
			}

			
			return response;
		}

        /// <summary>
        /// Reads exactly seven more bytes into buffer at readPosition, looping because Read may
        /// return fewer bytes than asked. Returns false if the stream ends first. The count is then
        /// taken from buffer[8], an absolute index that does not depend on readPosition.
        /// </summary>
        private bool GetNumberOfRecords(byte byteAfterFunctionCode, out byte numberOfRecords)
        {
            numberOfRecords = 0;

            int readingBytes = 7;
            int tmpReadingBytes = 0;

            try
            {
                // read the record header
                while (readingBytes > 0)
                {
                    int receivedBytes = 0;

                    receivedBytes = network.Read(buffer, readPosition + tmpReadingBytes, readingBytes);
                    if (receivedBytes == 0) // stream closed by other side
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("GetNumberOfRecords: stream closed.");
                        }
                        return false;
                    }
                    tmpReadingBytes += receivedBytes;
                    readingBytes -= receivedBytes;
                }
            }
            finally
            {
                // Runs even if Read throws, so readPosition includes partial reads and the rewind
                // in Parse covers them.
                readPosition += tmpReadingBytes;
            }

            numberOfRecords = buffer[8];
            return true;
        }

        /// <summary>
        /// Each object is one length byte followed by length - 1 data bytes; for example, a length
        /// byte of 5 yields a 4-byte array. A stream end, a zero length or a length that would pass
        /// the buffer end sets values to null and returns false. Bytes already read stay counted in
        /// readPosition. A count of 0 returns an empty list.
        /// </summary>
        private bool GetValues(byte numberOfObjects, out IList<byte[]> values)
        {
            int readingBytes = 0;
            int tmpReadingBytes = 0;

            values = new List<byte[]>(numberOfObjects);

            for(int i = 0; i < numberOfObjects; i++)
            {
                readingBytes = 1; //object length
                tmpReadingBytes = 0;

                // Guards the single length byte: at readPosition 253 it would fall outside the
                // 253-byte buffer.
                if (readPosition + 1 > buffer.Length)
                {
                    logger.Error("GetValues: reading the object length would overflow the maximum response packet length.");
                    values = null;
                    return false;
                }

                try
                {
                    // read object length
                    while (readingBytes > 0)
                    {
                        int receivedBytes = 0;

                        receivedBytes = network.Read(buffer, readPosition + tmpReadingBytes, readingBytes);
                        if (receivedBytes == 0) // stream closed by other side
                        {
                            if( logger.IsDebugEnabled)
                            {
                                logger.Debug("GetValues: stream closed.");
                            }
                            values = null;
                            return false;
                        }
                        tmpReadingBytes += receivedBytes;
                        readingBytes -= receivedBytes;
                    }
                }
                finally
                {
                    readPosition += tmpReadingBytes;
                    // Reset so the data read below starts right after the length byte.
                    tmpReadingBytes = 0;
                }
                
                // The length byte is the one just read, at readPosition - 1.
                byte objectLength = buffer[readPosition - 1];

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("GetValues: the currently read object length: " + objectLength);
                }

                // Measured from just past the length byte. For example, readPosition 250 with
                // length 4 gives 254 > 253 and fails.
                if (readPosition + objectLength > buffer.Length)
                {
                    logger.Error("GetValues: the currently read object length would overflow the maximum response packet length.");
                    values = null;
                    return false;
                }

                // The length counts the length byte itself, so a length of 1 gives an empty value
                // array.
                if (objectLength == 0)
                {
                    logger.Error("GetValues: the currently read object length is zero.");
                    values = null;
                    return false;
                }

                readingBytes = objectLength - 1; // minus the length byte
                // Kept aside because the loop counts readingBytes down to zero.
                int currentObjectLength = readingBytes;

                try
                {
                    // read the value of the object
                    while (readingBytes > 0)
                    {
                        int receivedBytes = 0;
                        receivedBytes = network.Read(buffer, readPosition + tmpReadingBytes, readingBytes);

                        if (receivedBytes == 0) // stream closed by other side
                        {
                            if( logger.IsDebugEnabled)
                            {
                                logger.Debug("GetValues: stream closed.");
                            }
                            values = null;
                            return false;
                        }

                        tmpReadingBytes += receivedBytes;
                        readingBytes -= receivedBytes;
                    }
                }
                finally
                {
                    readPosition += tmpReadingBytes;
                }

                byte[] currentObjectDatamodelFormat = new byte[currentObjectLength];

                // The object's data ends at readPosition, so it starts currentObjectLength bytes
                // before it.
                Array.Copy(buffer, readPosition - currentObjectLength, currentObjectDatamodelFormat, 0, currentObjectDatamodelFormat.Length);

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("GetValues: current object: " + Helper.ToHexaDecimal(currentObjectDatamodelFormat, 0, currentObjectDatamodelFormat.Length, ' '));
                }

                values.Add(currentObjectDatamodelFormat);
            }
            return true;
        }
    }
}
