/*
 * Builds a function-100 request for load-profile records and parses the reply from a shared
 * network stream into a list of record byte arrays. The caller picks the data identifier, and a
 * reply counts only if it echoes that identifier back. Parse gets the function code and the byte
 * after it from GetHeader. GetNumberOfRecords then reads the fixed part and takes the record
 * count, and GetValues reads that many length-prefixed records. All of them advance the inherited
 * readPosition into the inherited buffer. Unless a normal reply passes the echo check or an
 * exception reply arrives, Parse seeks the stream back by every byte it consumed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus
{
    internal class PAC4200LoadProfileMemoryRequest : ModbusRequest
    {
        #region Fields

        /// <summary>
        /// Sent as the first byte of the request, and also the function code a normal reply must
        /// carry.
        /// </summary>
        private const byte functionCode = 100;
        /// <summary>
        /// 228 is 100 with the high bit 0x80 set, the Modbus marker for an error reply, whose next
        /// byte is the exception code.
        /// </summary>
        private const byte exceptionCode = 228;
        /// <summary>
        /// Written after the function code; this request always sends 0 here.
        /// </summary>
        private const byte dataLogIdentifier = 0;

        /// <summary>
        /// Values a caller can pass as dataIdentifier. The chosen value goes into PduFrame[2], and
        /// Parse later compares it with the reply.
        /// </summary>
        public static byte DATA_IDENTIFIER_WITHOUT_POWERFACTOR = 0;
        public static byte DATA_IDENTIFIER_WITH_POWERFACTOR = 6;
        public static byte DATA_IDENTIFIER_CLP = 108;

        #endregion

        #region Constructor

        public PAC4200LoadProfileMemoryRequest(byte slaveId, 
            int responseTimeout, 
            ulong objectId, 
            byte numberOfRecords, 
            byte dataIdentifier) 
            : base(slaveId, responseTimeout)
        {
            // Only the low 32 bits of the ulong object id are sent, big-endian, because each
            // (byte) cast keeps eight bits; 0x0A0B0C0D becomes 0x0A, 0x0B, 0x0C, 0x0D.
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
            #region Initialization

            // The default result, which is returned whenever no branch replaces it, including when
            // GetHeader fails.
            IModbusResponse result = new ModbusResponse(CallStateEnum.CorruptedDataReceived);

            network = currNetwork;
            // While this stays true, the finally block gives every consumed byte back to the
            // stream.
            bool resetReadPosition = true;

            #endregion

            #region Processing Answer

            try
            {
                // Initialize the buffer with the maximum response size.
                buffer = new byte[253];

                Byte functionCode;
                Byte byteAfterFunctionCode;
                if (GetHeader(out functionCode, out byteAfterFunctionCode))
                {
                    byte specifiedDataIdentifier;
                    switch (functionCode)
                    {
                        // normal answer
                        case PAC4200LoadProfileMemoryRequest.functionCode:
                            // In a normal answer, the byte after the function code is the byte
                            // count.
                            specifiedDataIdentifier = byteAfterFunctionCode;
                            byte numberOfRecords;
                            IList<byte[]> values;
                            // Short-circuits, so a failed fixed-part read skips GetValues, and
                            // either failure leaves the default result and a rewind.
                            if (GetNumberOfRecords(out numberOfRecords) &&
                                GetValues(numberOfRecords, out values))
                            {
                                // Valid End of the Answer-Paket-Frame
                                Byte[] bufferTemp = new byte[readPosition];
                                // Copies only the bytes this reply consumed, so the raw data
                                // carried by the response is exactly as long as readPosition.
                                Array.Copy(buffer, 0, bufferTemp, 0, readPosition);

                                // The check compares the echoed data identifier (buffer[3], after
                                // the byte count and the data log identifier) with the one sent in
                                // the request. If they differ, the
                                // result stays CorruptedDataReceived and the stream is rewound.
                                if (bufferTemp[3] == PduFrame[2])
                                {
                                    // Only a reply that passes the identifier check is accepted;
                                    // the stream is left after it.
                                    result = new ModbusResponseWithData<IList<byte[]>>(CallStateEnum.Finished, ModbusExceptionEnum.None, bufferTemp, values);
                                    resetReadPosition = false;
                                }
                            }
                            break;
                        // error
                        case PAC4200LoadProfileMemoryRequest.exceptionCode:
                            // An exception reply is final, so its bytes stay consumed and the
                            // device's code is carried in the response.
                            result = new ModbusResponse(PAC4200LoadProfileMemoryRequest.exceptionCode, (ModbusExceptionEnum)byteAfterFunctionCode);
                            resetReadPosition = false;
                            break;
                        default:
                            // An unknown function code; the stream is rewound, since
                            // resetReadPosition is still true.
                            result = new ModbusResponse(CallStateEnum.CorruptedDataReceived);
                            break;
                    }
                }
            }
            catch (TimeoutException)
            {
                // A timeout is returned, not thrown, and the consumed bytes are still pushed back.
                result = new ModbusResponse(CallStateEnum.Timeout);
            }
            catch (Exception ex)
            {
                logger.Error("Exception in ReadHoldingRegistersRequest.Parse(): ", ex);
                // Rethrows after logging, and the finally block still rewinds and clears network
                // before the exception leaves.
                throw;
            }
            finally
            {
                #region Reset of ReadPosition

                // Seeking by minus readPosition returns the stream to where this Parse began;
                // twelve consumed bytes give a seek of -12.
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
                    // Reset so the next parse counts its bytes from zero.
                    readPosition = 0;
                }

                #endregion

                // Clears the stream reference, so the helpers work only inside a Parse call.
                network = null;
            }

            #endregion

            #region Finalization
            return result;
            #endregion
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads exactly seven bytes at readPosition, looping because Read may deliver fewer bytes
        /// than requested.
        /// </summary>
        private bool GetNumberOfRecords(out byte numberOfRecords)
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
                    // Read returns 0 only at end of stream, which makes the reply incomplete.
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
                // In finally, so partial reads are counted and a later rewind covers them.
                readPosition += readLoops;
            }
            // If the header filled buffer[0] and buffer[1], the seven bytes fill buffer[2..8], and
            // buffer[3] is the identifier Parse checks; the last byte is the record count.
            numberOfRecords = buffer[8];

            return true;
        }

        /// <summary>
        /// Each record is one length byte that counts itself, followed by length - 1 data bytes. If
        /// the stream ends early, false is returned and values holds only the records completed so
        /// far.
        /// </summary>
        private bool GetValues(byte numberOfObjects,
                                  out IList<byte[]> values)
        {
            // Capacity is preset to the expected count; a count of 0 returns an empty list and
            // true.
            values = new List<byte[]>(numberOfObjects);

            int numberBytesToRead;
            int readLoops;
            for (int i = 0; i < numberOfObjects; i++)
            {
                // read object length
                numberBytesToRead = 1;
                readLoops = 0;
                // get length and check the length to prevent overflow
                if (readPosition + 1 > buffer.Length)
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
                            return false;
                        }
                        readLoops += numberBytesRead;
                        numberBytesToRead -= numberBytesRead;
                    }
                }
                finally
                {
                    // Counted in finally so that a partial read is still rewound; readLoops is
                    // reset for the data read.
                    readPosition += readLoops;
                    readLoops = 0;
                }
                // The length byte just read sits at readPosition - 1.
                currentObjectLength = buffer[readPosition - 1];
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("GetValues: the currently read object length: " + currentObjectLength);
                }
                // check the length of the object data to prevent the overflow
                if (currentObjectLength == 0 || readPosition + currentObjectLength - 1 > buffer.Length)
                {
                    // Reached for a length of 0, which would mean -1 data bytes, or when the data
                    // would run past the 253-byte buffer; at readPosition 250 a length of 5 needs
                    // up to 254 and is rejected.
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
                            return false;
                        }
                        readLoops += numberBytesRead;
                        numberBytesToRead -= numberBytesRead;
                    }
                }
                finally
                {
                    // Afterwards readPosition points just past this record's data.
                    readPosition += readLoops;
                }
                // add object without length to values list
                byte[] objectData = new byte[currentObjectLength - 1];
                // Takes the bytes just read; with readPosition 30 and length 4, buffer[27..29] is
                // copied.
                Array.Copy(buffer, readPosition - objectData.Length, objectData, 0, objectData.Length);
                values.Add(objectData);
            }
            // Reached only after all requested records have been read in full.
            return true;
        }

        #endregion
    }
}
