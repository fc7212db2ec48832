/*
 * Sends a caller-built Modbus request frame and reads back a block of signed 16-bit values from
 * the reply. The expected function code is the first byte of the frame, and the number of values
 * is the byte at index 4 of that frame. Parse checks the header and turns a 0xE4 function code
 * into an exception response; otherwise it reads two bytes per value through GetValues. The
 * inherited network, buffer and readPosition fields carry the stream and the consumed bytes
 * between the steps, and on failure, timeout or error the stream is rewound by readPosition bytes.
 */
using System;
using System.IO;
using System.Threading;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus
{
    class PAC4200WaveFormRequest : ModbusRequest
    {
        /// <summary>
        /// Taken from the first byte of the supplied frame; a normal reply must repeat it.
        /// </summary>
        private byte m_FunctionCode;
        /// <summary>
        /// A fixed exception code, compared against the reply whatever function code the frame
        /// carries.
        /// </summary>
        private const byte exceptionCode = 0xE4;


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="slaveId">the slave id</param>
        /// <param name="responseTimeout">the response timeout. if 0 -> no response expected </param>
        /// <param name="frame">the request pdu</param>
        public PAC4200WaveFormRequest(byte slaveId, int responseTimeout, byte[] frame)
            : base(slaveId, responseTimeout)
        {
            // frame must hold at least one byte here, and at least five for Parse, which reads
            // PduFrame[4].
            m_FunctionCode = frame[0];

            PduFrame = frame;
        }

        /// <summary>
        /// read waveform
        /// </summary>
        /// <param name="currNetwork">stream with the current incoming connection</param>
        /// <returns>the response</returns>
        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            IModbusResponse response = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);

            network = currNetwork;

            // Cleared on an exception reply and on success; otherwise the finally block rewinds
            // the stream.
            bool doFinally = true;

            try
            {
                buffer = new byte[253];

                byte functionCode_;
                byte exceptionCode_;

                if (GetHeader(out functionCode_, out exceptionCode_))
                {
                    // A function code other than the requested one is either the exception code,
                    // reported without rewinding, or corruption, which is rewound.
                    if (functionCode_ != m_FunctionCode)
                    {
                        if (functionCode_ == exceptionCode)
                        {
                            response = new ModbusResponse(PAC4200WaveFormRequest.exceptionCode, (ModbusExceptionEnum)exceptionCode_);

                            doFinally = false;
                        }
                        else
                        {
                            response = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                        }
                    }
                    else
                    {
                        //number of registers: 2 byte
                        int count = PduFrame[4];

                        // count is the single byte at PduFrame[4], so it ranges from 0 to 255
                        // values, each taking two reply bytes.
                        Int16[] values;

                        if (GetValues(count, out values))
                        {
                            // Raw copy of the header and value bytes, returned with the decoded
                            // values.
                            byte[] result = new byte[readPosition];

                            Array.Copy(buffer, result, readPosition);

                            response = new ModbusResponseWithData<Int16[]>(CallStateEnum.Finished, (ModbusExceptionEnum)0x00, result, values);

                            doFinally = false;
                        }
                    }
                }
            }
            catch (TimeoutException)
            {
                // A timeout leaves doFinally set, so the stream is rewound.
                response = new ModbusResponse(CallStateEnum.Timeout, null);
            }
            catch (Exception ex)
            {
                logger.Error("Exception in PAC4200WaveFormRequest.Parse(): ", ex);

                throw;
            }
            finally
            {
                if (doFinally)
                {
                    // Moves the stream back by the bytes consumed in this call, and the counter is
                    // reset for the next Parse.
                    Int32 seek = (-readPosition);

                    network.Seek(seek, SeekOrigin.Current);
                    readPosition = 0;
                }

                network = null;
            }

            return response;
        }

        /// <summary>
        /// Reads exactly count * 2 bytes after the header, looping over partial reads, and then
        /// decodes them as big-endian signed values.
        /// </summary>
        private bool GetValues(int count, out Int16[] values)
        {
            int numberOfBytes = (int)count * 2;
            int additionalBytesRead = 0;

            values = new Int16[count];

            while (numberOfBytes > 0)
            {
                //read value
                int bytesRead = network.Read(buffer, readPosition + additionalBytesRead, numberOfBytes);

                // At the end of the stream, values becomes null and false is returned without
                // advancing readPosition.
                if (bytesRead == 0)
                {
                    values = null;

                    return false;
                }

                additionalBytesRead += bytesRead;
                numberOfBytes -= bytesRead;
            }

            // readPosition now covers the value bytes, so Parse copies them into the result.
            readPosition += additionalBytesRead;

            for (int i = 0; i < count; i++)
            {
                // Decoding starts at buffer index 2 whatever position the read began at: value i
                // uses bytes 2i+2 and 2i+3.
                int pos = (i + 1) * 2;

                // High byte first: bytes 0x01, 0xF4 give 500, and 0xFF, 0xFE give 65534, which the
                // Int16 cast turns into -2.
                values[i] = (Int16)(buffer[pos] * 0x100 + buffer[pos + 1]);
            }

            return true;
        }

        /// <summary>
        /// Reads numberOfObjects values one byte pair at a time, a first byte and then a second,
        /// and decodes each pair high byte first from the two bytes just read.
        /// </summary>
        private bool GetValues_(int numberOfObjects, out Int16[] values)
        {
            int numberOfBytes;
            int additionalBytesRead;

            values = new Int16[numberOfObjects];

            for (int objID = 0; objID < numberOfObjects; objID++)
            {
                numberOfBytes = 1;
                additionalBytesRead = 0;

                // Returns false if reading the next byte would pass index 0xff.
                if ((readPosition + 1) > 0xff)
                {
                    logger.Error("GetValues: reading the object length would overflow the maximum response packet length.");

                    values = null;

                    return false;
                }

                try
                {
                    while (numberOfBytes > 0)
                    {
                        //read length of object

                        int bytesRead = network.Read(buffer, readPosition + additionalBytesRead, numberOfBytes);

                        if (bytesRead == 0)
                        {
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug("GetValues: stream closed.");
                            }

                            values = null;

                            return false;
                        }

                        additionalBytesRead += bytesRead;
                        numberOfBytes -= bytesRead;
                    }
                }
                finally
                {
                    // The finally adds whatever was read even when the loop returns early, so
                    // readPosition reflects every consumed byte.
                    readPosition += additionalBytesRead;
                    additionalBytesRead = 0;
                }

                if ((readPosition + 2) > 0xff)
                {
                    logger.Error("GetValues: the currently read object length would overflow the maximum response packet length.");

                    values = null;

                    return false;
                }

                numberOfBytes = 1;

                // valueLength is 1, so pos points at the byte just read and pos - 1 at the byte
                // read before it.
                int valueLength = numberOfBytes;

                try
                {
                    while (numberOfBytes > 0)
                    {
                        //read value
                        int bytesRead = network.Read(buffer, readPosition + additionalBytesRead, numberOfBytes);

                        if (bytesRead == 0)
                        {
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug("GetValues: stream closed.");
                            }

                            values = null;

                            return false;
                        }

                        additionalBytesRead += bytesRead;
                        numberOfBytes -= bytesRead;
                    }
                }
                finally
                {
                    readPosition += additionalBytesRead;
                }

                int pos = readPosition - valueLength;

                // A first byte of 0x00 followed by 0x2A gives 42.
                values[objID] = (Int16)(buffer[pos - 1] * 0x100 + buffer[pos]);
            }

            return true;
        }
    }
}
