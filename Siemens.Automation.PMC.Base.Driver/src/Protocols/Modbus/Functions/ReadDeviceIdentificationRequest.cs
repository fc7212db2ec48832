/*
 * Sends a Modbus Read Device Identification request (function 0x2B, MEI type 0x0E) and parses the
 * reply. The reply is read from a stream shared through the inherited buffer, readPosition and
 * network fields. Parse reads the header, then five fixed bytes in GetNumberOfRecords, then each
 * object in GetValues, and every step advances readPosition by the bytes it took. Success yields
 * the raw bytes plus a list of object values whose last entry is two header bytes. Any failure
 * before the end seeks the stream back by readPosition, so the consumed bytes can be read again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using log4net;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions
{
    public class ReadDeviceIdentificationRequest : ModbusRequest
	{
		private const byte functionCode = 0x2B;
		/// <summary>
		/// 0x2B | 0x80 gives 0xAB, the function code a slave replies with when it reports an
		/// exception.
		/// </summary>
		private const byte exceptionCode = functionCode | 0x80;

        private const byte MEItype = 0x0E;

        private const byte readDeviceID = 0x01;
        private byte OID = 0x00;

		/// <summary>
		/// The PDU is four bytes: function code, MEI type, read code 0x01, then objectID as the
		/// object to start from.
		/// </summary>
		public ReadDeviceIdentificationRequest(byte slaveId, int responseTimeout, byte objectID, byte category)
			: base(slaveId, responseTimeout)
		{
            byte[] node = new byte[4];

            // set function code
            node[0] = functionCode;

            node[1] = MEItype;

            node[2] = readDeviceID;

            node[3] = objectID;

            PduFrame = node;
		}

        /// <summary>
		/// the response to the request. Message to the memory address can be assumed.
		/// </summary>
        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            // Stays CorruptedDataReceived unless a later step replaces it, so every early return
            // below reports corruption.
            IModbusResponse result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
            network = currNetwork;

            // Cleared only on outcomes where the bytes read form a complete answer; while it is
            // true, the finally block rewinds the stream.
            bool abortRead = true;

            try
            {
                // 253 bytes is the largest Modbus PDU, and GetValues bounds every read by this
                // length.
                buffer = new byte[253];

                byte functionCode, byteAfterFunctionCode;
                if (!GetHeader(out functionCode, out byteAfterFunctionCode))
                {
                    return result;
                }

                switch (functionCode)
                {
                    case ReadDeviceIdentificationRequest.functionCode:
                        break; //just run past

                    // An exception reply ends after its code byte, so the bytes read are kept and
                    // not rewound.
                    case ReadDeviceIdentificationRequest.exceptionCode:
                        result = new ModbusResponse(ReadDeviceIdentificationRequest.exceptionCode, (ModbusExceptionEnum)byteAfterFunctionCode);
                        abortRead = false;
                        return result;
                    default:
                        //unknown functioncode, corrupted response
                        result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                        abortRead = false;
                        return result;
                }

                byte numberOfRecords;
                byte[] moreFollows;
                if (!GetNumberOfRecords(byteAfterFunctionCode, out numberOfRecords, out moreFollows)) return result;

                IList<byte[]> recordValues;
                if (!GetValues(numberOfRecords, out recordValues, moreFollows)) return result;

                // Copies exactly the bytes this parse consumed, header included, as the raw
                // response.
                byte[] response = new byte[readPosition];
                Array.Copy(buffer, response, readPosition);

                result = new ModbusResponseWithData<IList<byte[]>>(CallStateEnum.Finished, default(ModbusExceptionEnum), response, recordValues);
                abortRead = false;
            }
            catch (TimeoutException)
            {
                result = new ModbusResponse(CallStateEnum.Timeout, null);
            }
            catch (Exception e)
            {
				ModbusRequest.logger.Error("Exception in ReadHoldingRegistersRequest.Parse(): ", e);
                throw;
            }
            finally
            {
                if (abortRead)
                {
                    // A negative offset from the current position moves the stream back over every
                    // byte this parse consumed.
                    int seek = -readPosition;

					if (ModbusRequest.logger.IsDebugEnabled)
					{
						StringBuilder b = new StringBuilder();
						b.Append(" Parse: ReadPosition: ");
						b.Append(readPosition);
						b.Append(" Seek: ");
						b.Append(seek);
						ModbusRequest.logger.Debug(b.ToString());
					}            
                    network.Seek(seek, SeekOrigin.Current);
					//flush
					readPosition = 0;
                }

				//free memory
                network = null;
            }

            return result;
        }

        /// <summary>
        /// Reads exactly five bytes after the header, looping because one Read may return fewer
        /// than asked; a Read of 0 means the stream closed and fails the step. The count and the
        /// two extra bytes are then taken from fixed buffer indices 6, 4 and 5. These indices match
        /// the bytes just read only when readPosition was 2 on entry.
        /// </summary>
        private bool GetNumberOfRecords(byte byteAfterConformityLevel, out byte numberOfRecords, out byte[] moreFollows)
        {
            numberOfRecords = 0x00;
            moreFollows = new byte[2];

            // For example, Reads returning 3 and then 2 take readInLoop to 3 and then 5, and
            // remainingLength to 2 and then 0.
            int remainingLength = 5; 
            int readInLoop = 0;
            try
            {
            while (remainingLength > 0)
            {
                int readResult = network.Read(buffer, readPosition + readInLoop, remainingLength);
                if (readResult == 0)
                {
					if (ModbusRequest.logger.IsDebugEnabled)
					{
						ModbusRequest.logger.Debug("GetNumberOfRecords: stream closed.");
					}
                    numberOfRecords = 0x00;
                    return false;
                }

                readInLoop += readResult;
                remainingLength -= readResult;
            }
            }
            finally
            {
                // Runs even on a closed stream or an exception, so the rewind in Parse also covers
                // a partial read.
                readPosition += readInLoop;
            }

            numberOfRecords = buffer[6];
            Array.Copy(buffer, 4, moreFollows, 0, 2);
			if (ModbusRequest.logger.IsDebugEnabled)
				ModbusRequest.logger.Debug("Number of available objects: " + numberOfRecords);

            return true;
        }

        /// <summary>
        /// Each object is read as an id byte and a length byte, then that many value bytes. Every
        /// step is checked against the 253-byte buffer end.
        /// </summary>
        private bool GetValues(byte numberOfRecords, out IList<byte[]> values, byte[] moreFollows)
        {
            // The capacity is numberOfRecords plus 2, which leaves room for the objects and the
            // trailing entry.
            values = new List<byte[]>(numberOfRecords + moreFollows.Length);

            int remainingLength;
            int readInLoop;

            for (int i = 0; i < numberOfRecords; i++)
            {
                remainingLength = 2;
                readInLoop = 0;

                // The id and length bytes go to readPosition and readPosition + 1. With the
                // 253-byte buffer, readPosition 251 still fits and 252 fails.
                if (readPosition + 1 >= buffer.Length)
                {
					ModbusRequest.logger.Error("GetValues: reading the object length would overflow the maximum response packet length.");
                    values = null;
                    return false;
                }

                try
                {
                    while (remainingLength > 0)
                    {
                        int readResult = network.Read(buffer, readPosition + readInLoop, remainingLength);
                        if (readResult == 0)
                        {
							if (ModbusRequest.logger.IsDebugEnabled)
							{
								ModbusRequest.logger.Debug("GetValues: stream closed.");
							}
                            values = null;
                            return false;
                        }

                        readInLoop += readResult;
                        remainingLength -= readResult;
                    }
                }
                finally
                {
                    readPosition += readInLoop;
                    // Reset because the same counter is reused for the value bytes, which start at
                    // the new readPosition.
                    readInLoop = 0;
                }

                // The length is the second of the two bytes just read; the object id byte before
                // it is not kept.
                byte freeObjectIdLength = buffer[readPosition - 1];

				if (ModbusRequest.logger.IsDebugEnabled)
				{
					ModbusRequest.logger.Debug("GetValues: the currently read object length: " + freeObjectIdLength);
				}

                // The value must end by the buffer end: readPosition 200 with length 53 ends
                // exactly at 253 and passes, while length 54 fails. A length of 0 skips the read
                // loop and adds an empty array.
                if (readPosition + freeObjectIdLength > buffer.Length)
                {
					ModbusRequest.logger.Error("GetValues: the currently read object length would overflow the maximum response packet length.");
                    values = null;
                    return false;
                }

                remainingLength = freeObjectIdLength;

                try
                {
                    while (remainingLength > 0)
                    {
                        int readResult = network.Read(buffer, readPosition + readInLoop, remainingLength);
                        if (readResult == 0)
                        {
							if (ModbusRequest.logger.IsDebugEnabled)
							{
								ModbusRequest.logger.Debug("GetValues: stream closed.");
							}
                            return false;
                        }

                        readInLoop += readResult;
                        remainingLength -= readResult;
                    }
                }
                finally
                {
                    readPosition += readInLoop;
                }

                byte[] value = new byte[freeObjectIdLength];

                // The value is the last freeObjectIdLength bytes before readPosition.
                Array.Copy(buffer, readPosition - freeObjectIdLength, value, 0, value.Length);
				if (ModbusRequest.logger.IsDebugEnabled)
				{
					ModbusRequest.logger.Debug("GetValues: current object: " + Util.Helper.ToHexaDecimal(value, 0, value.Length, ' '));
				}
                values.Add(value);
            }


            // Appended after all objects, so callers get numberOfRecords + 1 entries and must read
            // the last one as the two bytes from indices 4 and 5, not as an object.
            values.Add(moreFollows);

            return true;
        }
    }
}
