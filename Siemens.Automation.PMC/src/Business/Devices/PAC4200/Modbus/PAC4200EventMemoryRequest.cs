/*
 * Builds a function-100 request for a start object id and a record count, then parses the device's
 * reply from a shared network stream into a list of record byte arrays. Parse gets the function
 * code and the byte after it from TryGetHeader. For a normal reply, GetNumberOfRecords reads the
 * fixed part and picks out the record count, then GetValues reads that many length-prefixed
 * records. All three steps move the inherited readPosition forward as they fill the inherited
 * buffer. Unless a complete normal reply or an exception reply is accepted, Parse seeks the stream
 * back by every byte it consumed, so those bytes can still be read from it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus
{
    /// <summary>
    /// network, buffer, readPosition and logger come from the base class, and Parse and its helpers
    /// share them for the length of one Parse call.
    /// </summary>
    class PAC4200EventMemoryRequest : ModbusRequest
    {
        #region Fields

        /// <summary>
        /// Sent as the first byte of the request, and also the function code a normal reply must
        /// carry.
        /// </summary>
        private const byte functionCode = 100;
        /// <summary>
        /// 228 is 100 with the high bit 0x80 set, the Modbus form of an error reply, so the byte
        /// after it is read as the exception code.
        /// </summary>
        private const byte exceptionCode = 228;
        /// <summary>
        /// Written right after the function code; this request always sends 1 and then 0 here.
        /// </summary>
        private const byte dataLogIdentifier = 1;
        private const byte dataIdentifier = 0;

        #endregion

        #region Constructor

        public PAC4200EventMemoryRequest(byte slaveId, int responseTimeout, uint objectId, byte numberOfRecords)
            : base(slaveId, responseTimeout)
        {
            // The object id is sent big-endian, because each (byte) cast keeps only the low eight
            // bits of its quotient; for 0x01020304 the four bytes are 0x01, 0x02, 0x03 and 0x04.
            PduFrame = new byte[] { functionCode,
                                                        dataLogIdentifier,
                                                        dataIdentifier,
                                                        (byte)(objectId / (1 << 24)),
                                                        (byte)(objectId / (1 << 16)),
                                                        (byte)(objectId / (1 << 8)),
                                                        (byte)(objectId % (1 << 8)),
                                                        numberOfRecords };
        }

        #endregion

        #region OverrideMethods

        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            #region Initialisation

            // The default result, which is returned whenever no branch replaces it, for example
            // when TryGetHeader fails.
            IModbusResponse result = new ModbusResponse(CallStateEnum.CorruptedDataReceived);

            network = currNetwork;
            // Stays true until a full reply is accepted, and the finally block rewinds the stream
            // while it is true.
            bool resetReadPosition = true;

            #endregion

            #region Process Answer

            try
            {
                // Initialize the buffer with the maximum response size.
                buffer = new byte[253];

                byte byteAfterFunctionCode;
                byte functionCode;
                // If this fails, result stays CorruptedDataReceived and the consumed bytes are
                // pushed back.
                if (TryGetHeader(network, out functionCode, out byteAfterFunctionCode))
                {
                    switch (functionCode)
                    {
                        // normal answer
                        case PAC4200EventMemoryRequest.functionCode:
                            byte numberOfRecords;
                            IList<byte[]> values;
                            // The && means GetValues runs only when the fixed part was read in
                            // full, and either one failing leaves the default result in place.
                            if (GetNumberOfRecords(byteAfterFunctionCode, out numberOfRecords) &&
                                GetValues(numberOfRecords, out values))
                            {   // Valid End of the Answer-Paket-Frame
                                // Copies only the bytes this reply consumed, so the raw data
                                // carried by the response is exactly as long as readPosition.
                                Byte[] bufferTemp = new byte[readPosition];
                                Array.Copy(buffer, bufferTemp, readPosition);

                                result = new ModbusResponseWithData<IList<byte[]>>(CallStateEnum.Finished, ModbusExceptionEnum.None, bufferTemp, values);
                                // The stream is left after the reply, so those bytes are not given
                                // back.
                                resetReadPosition = false;
                            }
                            break;
                        // error
                        case PAC4200EventMemoryRequest.exceptionCode:
                            // An exception reply is final, so its bytes stay consumed and the
                            // device's code is carried in the response.
                            result = new ModbusResponse(PAC4200EventMemoryRequest.exceptionCode, (ModbusExceptionEnum)byteAfterFunctionCode);
                            resetReadPosition = false;
                            break;
                        default:
                            // An unknown function code; resetReadPosition is still true, so the
                            // stream is rewound.
                            result = new ModbusResponse(CallStateEnum.CorruptedDataReceived);
                            break;
                    }
                }
            }
            catch (TimeoutException)
            {
                // A timeout is reported, not thrown, and the stream is still rewound because
                // resetReadPosition stays true.
                result = new ModbusResponse(CallStateEnum.Timeout);
            }
            catch (Exception ex)
            {
                logger.Error("Exception in ReadHoldingRegistersRequest.Parse(): ", ex);
                // Rethrows after logging, but the finally block still rewinds the stream and
                // clears network first.
                throw;
            }
            finally
            {
                #region Reset of ReadPosition

                // Negating readPosition returns the stream to where this Parse began; after nine
                // consumed bytes the seek is -9.
                if (resetReadPosition)
                {
                    // push the bytes back into the buffer that we could not use !!!
                    int numberOfBytesToPushBack = 0 - readPosition;
                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder message = new StringBuilder();
                        message.Append(" Parse: ReadPosition: ");
                        message.Append(readPosition);
                        message.Append(" Seek: ");
                        message.Append(numberOfBytesToPushBack);
                        logger.Debug(message.ToString());
                    }
                    // push the bytes back into the buffer that we could not use !!!
                    network.Seek(numberOfBytesToPushBack, SeekOrigin.Current);
                    // Cleared so the next parse counts its bytes from zero.
                    readPosition = 0;
                }

                #endregion

                // Drops the stream reference, so the helpers can only be used inside a Parse call.
                network = null;
            }

            #endregion

            return result;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads exactly seven bytes at readPosition. It loops because Read may return fewer bytes
        /// than asked for, and it returns false if the stream ends first.
        /// </summary>
        private bool GetNumberOfRecords(byte byteAfterFunctionCode,
                                  out byte numberOfRecords)
        {
            numberOfRecords = 0;

            int numberBytesToRead = 7;
            int readLoops = 0;
            try
            {
                while (numberBytesToRead > 0)
                {
                    int numberBytesRead = network.Read(buffer,
                                                       readPosition + readLoops,
                                                       numberBytesToRead);
                    // Read returns 0 only at end of stream, so the reply is incomplete and Parse
                    // falls back to rewinding.
                    if (numberBytesRead == 0)
                    {
                        // if end of stream (socket) is reached unexpectedly
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("GetNumberOfRecords: stream closed.");
                        }
                        return false;
                    }
                    readLoops += numberBytesRead;
                    numberBytesToRead -= numberBytesRead;
                }
            }
            finally
            {
                // Runs in finally, so bytes read before an early return or an exception are still
                // counted and are later pushed back.
                readPosition += readLoops;
            }
            // If the header filled buffer[0] and buffer[1], these seven bytes land in
            // buffer[2..8], and the last of them is taken as the record count.
            numberOfRecords = buffer[8];

            return true;
        }

        /// <summary>
        /// Each record is one length byte followed by length - 1 data bytes, so the length counts
        /// itself; a length of 5 yields a 4-byte array. On failure values is set to null and false
        /// is returned.
        /// </summary>
        private bool GetValues(byte numberOfObjects,
                                  out IList<byte[]> values)
        {
            // Capacity is preset to the expected count; with a count of 0 the loop never runs and
            // an empty list is returned with true.
            values = new List<byte[]>(numberOfObjects);
            int numberBytesToRead;
            int readLoops;
            for (int i = 0; i < numberOfObjects; i++)
            {
                // read object length
                numberBytesToRead = 1;
                readLoops = 0;
                // get length and check the length to prevent overflow
                if (readPosition + 1 > 255)
                {
                    logger.Error("GetValues: reading the object length would overflow the maximum response packet length.");
                    values = null;
                    return false;
                }
                byte currentObjectLength;
                try
                {
                    while (numberBytesToRead > 0)
                    {
                        int numberBytesRead = network.Read(buffer,
                                                           readPosition + readLoops,
                                                           numberBytesToRead);
                        if (numberBytesRead == 0)
                        {
                            // if end of stream (socket) is reached unexpectedly
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug("GetValues: stream closed.");
                            }
                            values = null;
                            return false;
                        }
                        readLoops += numberBytesRead;
                        numberBytesToRead -= numberBytesRead;
                    }
                }
                finally
                {
                    // Counted in finally so that a partial read is still rewound; readLoops is
                    // reset for the data read that follows.
                    readPosition += readLoops;
                    readLoops = 0;
                }
                // The length byte just read sits one position before the updated readPosition.
                currentObjectLength = buffer[readPosition - 1];
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("GetValues: the currently read object length: " + currentObjectLength);
                }
                // check the length of the object data to prevent the overflow
                if (readPosition + currentObjectLength > 255)
                {
                    logger.Error("GetValues: the currently read object length would overflow the maximum response packet length.");
                    values = null;
                    return false;
                }
                // read the object data (without length)
                numberBytesToRead = currentObjectLength - 1;
                // Counts the data bytes read for this record only, so each read targets
                // readPosition + readLoops.
                readLoops = 0;
                try
                {
                    while (numberBytesToRead > 0)
                    {
                        int numberBytesRead = network.Read(buffer,
                                                           readPosition + readLoops,
                                                           numberBytesToRead);
                        if (numberBytesRead == 0)
                        {
                            // if end of stream (socket) is reached unexpectedly
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug("GetValues: stream closed.");
                            }
                            values = null;
                            return false;
                        }
                        readLoops += numberBytesRead;
                        numberBytesToRead -= numberBytesRead;
                    }
                }
                finally
                {
                    // After this, readPosition points just past the record's data.
                    readPosition += readLoops;
                }
                // add object without length to values list
                byte[] objectData = new byte[currentObjectLength - 1];
                // The data is the last objectData.Length bytes read; with readPosition 20 and
                // length 5, buffer[16..19] is copied.
                Array.Copy(buffer, readPosition - objectData.Length, objectData, 0, objectData.Length);
                values.Add(objectData);
            }
            // Reached only after every requested record has been read in full.
            return true;
        }

        #endregion        
    }
}
