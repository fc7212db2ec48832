/*
 * Builds a four-byte request with function code 0x2B, MEI type 0x0E, read code 0x01 and the
 * caller's object ID, then parses the device's reply from a WriteThroughStream. Parse reads the
 * header and branches on the received function code. For a regular reply it calls
 * GetNumberOfRecords and then GetValues, which return one byte array per object, followed by the
 * two more-follows bytes. All three methods share the network stream, the buffer and readPosition,
 * which counts the bytes consumed into the buffer. Unless the reply parsed fully or was an
 * exception reply, Parse seeks the stream back by readPosition so the bytes can be read again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
    public class ReadDeviceIdentificationRequest : ModbusRequest
    {
        private const byte functionCode = 0x2B;
        /// <summary>
        /// An exception reply carries the request code with the high bit set: 0x2B + 0x80 = 0xAB.
        /// </summary>
        private const byte exceptionCode = functionCode + 0x80;
        /// <summary>
        /// A received function code of 0xFF is mapped to a corrupted-data result.
        /// </summary>
        private const byte notAvailable = 0xFF;
        private const byte MEItype = 0x0E;
        private const byte readDeviceID = 0x01;

        public ReadDeviceIdentificationRequest(byte slaveId, int responseTimeout, byte objectID, byte category)
            : base(slaveId, responseTimeout)
        {
            // The PDU is function code, MEI type, read code and object ID, in that order.
            PduFrame = new[] { functionCode, MEItype, readDeviceID, objectID };
        }


        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            // Starts as corrupted data, so any branch that sets nothing, such as a failed header
            // read, returns that state.
            IModbusResponse result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
            network = currNetwork;

            // Cleared only on a full parse or an exception reply; otherwise the finally block
            // rewinds the stream.
            Boolean shouldSeekBackInStream = true;
            try
            {
                byte[] moreFollows;
                byte nrOfRecs;
                // The buffer is as long as the serial data field.
                buffer = new byte[SerialDataFieldLength];
                // The second header byte comes back as opCode; in an exception reply it is the
                // exception code, and in a regular reply it is handed on to GetNumberOfRecords.
                if (GetHeader(out var recievedFunctionCode, out var opCode))
                {
                    switch (recievedFunctionCode)
                    {
                        case exceptionCode:
                            // An exception reply is treated as consumed, so the stream is not
                            // rewound.
                            result = new ModbusResponse(exceptionCode, (ModbusExceptionEnum)opCode);
                            shouldSeekBackInStream = false;
                            break;

                        case notAvailable:
                            result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                            break;

                        case functionCode:
                        {

                            // might be better to extract this information in GetHeader, but GetHeader
                            // seems to inpply a single byte opCode which might cause problems elsewhere.
                            if (GetNumberOfRecords(opCode, out nrOfRecs, out moreFollows))
                                if (GetValues(nrOfRecs, out var values, moreFollows))
                                {
                                    // The returned message is a copy of exactly the bytes
                                    // consumed, from buffer index 0 up to readPosition.
                                    byte[] message = new Byte[readPosition];
                                    Array.Copy(buffer, message, readPosition);
                                    // values holds one array per object, with the more-follows
                                    // pair as its last element.
                                    result = new ModbusResponseWithData<IList<byte[]>>(CallStateEnum.Finished,
                                        default(ModbusExceptionEnum), message, values);
                                    shouldSeekBackInStream = false;
                                }

                            break;
                        }

                        default:
                            result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                            break;
                    }
                }
            }

            catch (TimeoutException)
            {
                // A timeout becomes a Timeout result rather than an exception, and the finally
                // block still rewinds what was read.
                result = new ModbusResponse(CallStateEnum.Timeout, null);
            }
            catch (Exception e)
            {
                // Other exceptions are logged and rethrown; the finally block runs before they
                // leave.
                logger.Error("Exception in ReadHoldingRegistersRequest.Parse(): ", e);
                throw;
            }
            finally
            {
                if (shouldSeekBackInStream)
                {
                    // Negative so the seek goes backwards: readPosition 9 gives Seek(-9) from the
                    // current position, which returns the stream to where Parse began.
                    Int32 seekNumber = -readPosition;
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(" Parse: ReadPosition: ");
                        sb.Append(readPosition);
                        sb.Append(" Seek: ");
                        sb.Append(seekNumber);
                        logger.Debug(sb.ToString());
                    }
                    network.Seek(seekNumber, SeekOrigin.Current);
                    // Reset so the next parse starts filling the buffer at index 0.
                    readPosition = 0;
                }
                // The stream is held only for the length of one Parse call.
                network = null;
            }

            return result;
        }
        
        /// <summary>
        /// Reads five more bytes after the header, looping because one Read may return fewer bytes
        /// than asked. A zero-length read means stream end and gives false. The record count and
        /// the two more-follows bytes then come from fixed buffer indexes 6 and 4–5, not from
        /// offsets relative to readPosition.
        /// </summary>
        private bool GetNumberOfRecords(byte byteAfterConformityLevel, out byte numberOfRecords,out byte[] moreFollows)
        {
            numberOfRecords = 0;
            moreFollows = new byte[2];

            int length = 5; //Exception : 2 | Normal: 5
            int tempReadPosition = 0;
            try
            {
                while (length > 0)
                {
                    int read = network.Read(buffer, readPosition + tempReadPosition, length);
                    if (read == 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("GetNumberOfRecords: stream closed.");
                        }
                        numberOfRecords = 0;
                        return false;
                    }
                    else
                    {
                        tempReadPosition += read;
                        length -= read;
                    }
                }
            }
            finally
            {
                // Added in finally so bytes read before an early return still count toward the
                // rewind in Parse.
                readPosition += tempReadPosition;
            }

            numberOfRecords = buffer[6];
            Array.Copy(buffer, 4, moreFollows, 0, 2);
            return true;
        }

        /// <summary>
        /// get the values in the length and position from buffer
        /// </summary>
        /// <param name="numberOfRecords">number of records to read</param>
        /// <param name="values">the read values</param>
        /// <returns>true on success, false on stream end</returns>
        private bool GetValues(byte numberOfRecords, out IList<byte[]> values, byte[] moreFollows)
        {

            // The capacity covers every record plus room for the more-follows entry.
            values = new List<byte[]>(numberOfRecords + moreFollows.Length);

            for (int i = 0; i < numberOfRecords; i++)
            {
                // Each object starts with two bytes, an ID and a length.
                int length = 2;
                int tempReadPosition = 0;

                //safeguard so that while fetching the length of this object we would not overflow the PDU length.
                if (readPosition + 2 > SerialDataFieldLength)
                {
                    // The check runs before the read, so a count that would pass the end of the
                    // serial data field fails instead of reading past the buffer.
                    logger.Error("GetValues: reading the object length would overflow the maximum response packet length.");
                    values = null;
                    return false;
                }

                try
                {
                    while (length > 0)
                    {
                        int read = network.Read(buffer, readPosition + tempReadPosition, length);
                        if (read == 0)
                        {
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug("GetValues: stream closed.");
                            }
                            values = null;
                            return false;
                        }
                        else
                        {
                            tempReadPosition += read;
                            length -= read;
                        }
                    }
                }
                finally
                {
                    readPosition += tempReadPosition;
                    tempReadPosition = 0;
                }

                // The length is the second of the two bytes just read, and the ID byte before it
                // is skipped. For example, bytes 0x01, 0x05 give an object with 5 value bytes.
                var readLength = buffer[(readPosition - 1)];
                //safeguard so that if an erronous length is returned the read below would not 
                //overflow the PDU length.
                if (readPosition + readLength > SerialDataFieldLength)
                {
                    // Guards against a length byte that would push the value bytes past the end of
                    // the serial data field.
                    logger.Error("GetValues: the currently read object length would overflow the maximum response packet length.");
                    values = null;
                    return false;
                }

                // length is reused as the count of value bytes still to read.
                length = readLength;

                try
                {
                    while (length > 0)
                    {
                        int read = network.Read(buffer, readPosition + tempReadPosition, length);
                        if (read == 0)
                        {
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug("GetValues: stream closed.");
                            }
                            return false;
                        }
                        else
                        {
                            tempReadPosition += read;
                            length -= read;
                        }
                    }
                }
                finally
                {
                    // Moves readPosition past the object's value bytes, so readPosition -
                    // readLength is where those bytes begin.
                    readPosition += tempReadPosition;
                }

                // Read the current obj value into a new byte array
                var buff = new byte[readLength];
                // The copy starts where this object's value bytes began, so each list entry is
                // independent of the shared buffer.
                Array.Copy(buffer, readPosition - readLength, buff, 0, buff.Length);
                values.Add(buff);
            }

            // Appended after all objects, so the caller finds the more-follows bytes at the list's
            // last index.
            values.Add(moreFollows);//add inside values the moreFollows bytes just to check those for f2
            return true;
        }


    }
}
