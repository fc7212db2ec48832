/*
 * Builds and parses a custom Modbus request with function code 0x64 that asks for a number of
 * records for an object id. The constructor fixes the whole request PDU. Parse reads the reply
 * from the stream in stages: first the header through the base class's GetHeader, then a fixed
 * block ending in the record count (GetNumberOfRecords), then that many length-prefixed records
 * (GetValues). All stages share the buffer and the readPosition cursor, and each advances
 * readPosition by the bytes it actually read. On a failed or timed-out parse, Parse seeks the
 * stream back by readPosition bytes and resets the cursor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util;


namespace Siemens.Automation.PMC.Driver.PAC4200.Actions.CustomModbusFunctions
{
   internal class PAC4200LoadProfileMemoryRequest : ModbusRequest
    {
       /// <summary>
       /// Function code of a normal reply; a reply headed by exceptionCode instead carries a Modbus
       /// exception code as its header parameter.
       /// </summary>
       private const byte functionCode = 0x64;
       private const byte exceptionCode = 0xE4;

       /// <summary>
       /// Both identifiers are sent as zero in every request.
       /// </summary>
       private const byte dataLogIdentifier = 0x00;
       private const byte dataIdentifier = 0x00;

       public PAC4200LoadProfileMemoryRequest(byte slaveId, int responseTimeout, ulong objectId, byte numberOfRecords)
            : base(slaveId, responseTimeout)
        {
           // PDU layout: function code, the two identifiers, objectId as four bytes most
           // significant first, then the record count. Each byte is a quotient truncated to 8
           // bits, so objectId 0x01020304 gives 01 02 03 04, and bits above the low 32 are
           // dropped.
           PduFrame = new byte[] { functionCode, dataLogIdentifier, dataIdentifier,
               (byte)(objectId / ((ulong)1 << 24)), (byte)(objectId / ((ulong)1 << 16)) , (byte)(objectId / ((ulong)1 << 8)), (byte)(objectId % ((ulong)1 << 8)),
               numberOfRecords };  
        }


        /// <summary>
        /// Returns a finished response holding the raw PDU and the record payloads, an exception
        /// response, a timeout response, or a corrupted-data response for a short or mismatched
        /// reply.
        /// </summary>
        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            IModbusResponse result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
            network = currNetwork;
            // Stays true until a result is final; while true, the finally block rewinds the
            // stream. A timeout leaves it true, so timed-out reads are rewound as well.
            bool ResponseError = true;
            try
            {
                // 253 bytes is the largest Modbus PDU; every stage reads into this buffer at
                // readPosition.
                buffer = new byte[253];

                byte recvFunctionCode;
                byte recvParameter;

                if (!GetHeader(out recvFunctionCode, out recvParameter))
                {
                    return result;
                }

                byte expectedFunctionCode;

                switch (recvFunctionCode)
                {
                    case functionCode:
                        // For a normal reply the header parameter is kept and later compared
                        // against byte 1 of the received frame.
                        expectedFunctionCode = recvParameter;
                        break;
                    case exceptionCode:
                        // An exception reply is complete after the header, so nothing is rewound.
                        result = new ModbusResponse(exceptionCode, (ModbusExceptionEnum)recvParameter);
                        ResponseError = false;
                        return result;
                    default:
                        // An unknown function code is reported as corrupted, also without
                        // rewinding the bytes read.
                        result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                        ResponseError = false;
                        return result;
                }
                byte numberOfRecords;
                if (!GetNumberOfRecords(out numberOfRecords))
                    return result;

                IList<byte[]> values;
                if (!GetValues(numberOfRecords, out values))
                    return result;

                // Copies everything read so far, header included, into the PDU handed back to the
                // caller.
                byte[] pdu = new byte[readPosition];
                Array.Copy(buffer, 0, pdu, 0, readPosition);
 
                if (pdu[1] != expectedFunctionCode)
                    return result;

                result = new ModbusResponseWithData<IList<byte[]>>(CallStateEnum.Finished, 0, pdu, values);
                
                ResponseError = false;
            }
            catch (TimeoutException)
            {
                result = new ModbusResponse(CallStateEnum.Timeout, null);
            }
            catch (Exception e)
            {
                logger.Error("Exception in ReadHoldingRegistersRequest.Parse(): ", e);
                throw;
            }
            finally
            {
                if (ResponseError == true)
                {
                    // Negative offset equal to the bytes consumed, e.g. -12 after a 12-byte
                    // partial read.
                    int seek = -readPosition;

                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(" Parse: ReadPosition: ");
                        sb.Append(readPosition);
                        sb.Append(" Seek: ");
                        sb.Append(seek);
                        logger.Debug(sb.ToString());
                    }

                    network.Seek(seek, System.IO.SeekOrigin.Current);

                    readPosition = 0;
                }

                // The stream is only borrowed for this call; the reference is dropped whether
                // parsing succeeded, failed or threw.
                network = null;
            }
            return result;
        }

        /// <summary>
        /// Reads a fixed 7-byte block after the header and returns false if the stream closes
        /// first; the record count is taken from buffer index 8.
        /// </summary>
        private bool GetNumberOfRecords(out byte numberOfRecords)
        {
            numberOfRecords = 0;

            int toRead = 1+2+2+1+1; // size_of(data_log_identifier + data_record_length + data_identifier + number_of_records + object_length)
            int read = 0;

            try
            {
                while (toRead > 0)
                {
                    // Read may return fewer bytes than asked, so the loop repeats until the block
                    // is complete or Read returns 0.
                    int dataRead = network.Read(buffer, readPosition + read, toRead);

                    if (dataRead == 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("GetNumberOfRecords: stream closed.");
                        }

                        return false;
                    }

                    read += dataRead;
                    toRead -= dataRead;
                }
            }
            finally
            {
                // Bytes read before a closed stream still advance readPosition, so the rewind in
                // Parse covers them.
                readPosition += read;
            }

            numberOfRecords = buffer[8];

            return true;
        }

        /// <summary>
        /// Reads numberOfObjects records, each a length byte followed by length minus one payload
        /// bytes, and returns each payload as its own array. An overrun past 255, a zero length or
        /// a closed stream makes it return false.
        /// </summary>
        private bool GetValues(byte numberOfObjects, out IList<byte[]> values)
        {
            values = new List<byte[]>(numberOfObjects);

            int toRead;
            int read;

            for (int i = 0; i < numberOfObjects; i++)
            {
                toRead = 1; // first only the object length
                read = 0;

                // Checked before the length byte is read so the cursor cannot pass 255.
                if (readPosition + 1 > 255)
                {
                    logger.Error("GetValues: reading the object length would overflow the maximum response packet length.");
                    values = null;
                    return false;
                }

                try
                {
                    while (toRead > 0)
                    {
                        int dataRead = network.Read(buffer, readPosition + read, toRead);

                        Debug.Assert(dataRead <= toRead);

                        if (dataRead == 0)
                        {
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug("GetValues: stream closed.");
                            }

                            return false;
                        }

                        read += dataRead;
                        toRead -= dataRead;
                    }
                }
                finally
                {
                    readPosition += read;
                    // Reset so the payload loop below indexes from the new readPosition.
                    read = 0;
                }

                // The length byte just read sits at readPosition - 1.
                byte objectsLength = buffer[readPosition - 1];

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("GetValues: the currently read object length: " + objectsLength);
                }

                // Example: readPosition 250 with length 6 gives 256 and is refused; length 5 gives
                // 255 and is accepted.
                if (readPosition + objectsLength > 255)
                {
                    logger.Error("GetValues: the currently read object length would overflow the maximum response packet length.");
                    values = null;
                    return false;
                }

                // A length byte of 1 gives an empty payload. A length byte of 0 is refused.
                if (objectsLength == 0)
                {
                    logger.Error("GetValues: the currently read object length is zero.");
                    values = null;
                    return false;
                }

                // The length counts itself, so a length of 5 leaves 4 payload bytes to read.
                toRead = objectsLength - 1;

                try
                {
                    while (toRead > 0)
                    {
                        int dataRead = network.Read(buffer, readPosition + read, toRead);

                        Debug.Assert(dataRead <= toRead);

                        if (dataRead == 0)
                        {
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug("GetValues: stream closed.");
                            }

                            return false;
                        }

                        read += dataRead;
                        toRead -= dataRead;
                    }
                }
                finally
                {
                    readPosition += read;
                }

                byte[] currentObject = new byte[objectsLength - 1];
                // The payload occupies the last objectsLength - 1 bytes before readPosition, so it
                // is copied from there into a fresh array.
                Array.Copy(buffer, readPosition - currentObject.Length, currentObject, 0, currentObject.Length);

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("GetValues: current object: " + Helper.ToHexaDecimal(currentObject, 0, currentObject.Length, ' '));
                }

                values.Add(currentObject);
            }
            return true;
        }
       
    }
}
