/*
 * Builds the function 0x03 request PDU for a block of holding registers and parses the matching
 * reply from the shared stream. The constructor encodes the start address and register count
 * big-endian. Parse reads the header through the base class, then reads the data bytes into
 * buffer. It returns a response holding both the raw PDU and the decoded register values. Unless a
 * header was read and the reply classified, Parse seeks the stream back by the bytes it consumed
 * so they can be read again.
 */
namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions
{
    using System;
    using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util;
    using System.IO;
    using System.Text;

    public class ReadHoldingRegistersRequest : ModbusRequest
    {
        private const byte functionCode = 0x03;
        /// <summary>
        /// Modbus marks an exception reply by setting the high bit of the function code: 0x03 |
        /// 0x80.
        /// </summary>
        private const byte exceptionCode = 0x83;

        /// <summary>
        /// 125 registers give 250 data bytes, which with the function code and byte count stay
        /// within the 253-byte Modbus PDU limit used for buffer in Parse.
        /// </summary>
        private const int MaxNumberOfRegisters = 125;

        /// <summary>
        /// Kept for Parse, which rejects replies whose byte count exceeds two bytes per requested
        /// register.
        /// </summary>
        private readonly ushort requestedRegisters;

        public ReadHoldingRegistersRequest(byte slaveId, int responseTimeout,
            ushort startAddress, ushort numberOfRegisters)
            : base(slaveId, responseTimeout)
        {
            // Only the upper bound is checked; a count of zero is accepted.
            if (numberOfRegisters > MaxNumberOfRegisters)
            {
                throw new ArgumentOutOfRangeException("numberOfRegisters", "The maximum number of registers to be read (which is 125) was exceeded.");
            }

            this.requestedRegisters = numberOfRegisters;

            // Example: startAddress 300 and 10 registers encode as 0x03, 1, 44, 0, 10, high byte
            // before low byte.
            this.PduFrame = new byte[] {
                                functionCode,
                                (byte) (startAddress/256),
                                (byte) (startAddress%256),
                                (byte) (numberOfRegisters/256),
                                (byte) (numberOfRegisters%256)
                            };
        }

        /// <summary>
        /// Holds currNetwork in network only for the duration of the call. Starts from a
        /// CorruptedDataReceived result, so paths that fall through with an unreadable header or
        /// data report corrupted data.
        /// </summary>
        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            IModbusResponse response = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
            this.network = currNetwork;
            bool goReset = true;
            try
            {

                // A fresh buffer per call, sized so the header and up to 250 data bytes fit.
                this.buffer = new byte[253];


                byte functionCodeResponse, numberOfBytesOrException;
                // If the header cannot be read, the result stays CorruptedDataReceived and goReset
                // stays true, so the stream is rewound.
                if (GetHeader(out functionCodeResponse, out numberOfBytesOrException))
                {
                    byte length;
                    switch (functionCodeResponse)
                    {
                        case functionCode:
                            length = numberOfBytesOrException;

                            // Example: 10 requested registers allow at most 20 data bytes, so a
                            // byte count of 21 ends here.
                            if (length > 2 * this.requestedRegisters)
                            {
                                // A byte count beyond the requested registers is reported as
                                // corrupted without rewinding the stream.
                                goReset = false;
                                break;
                            }

                            ushort[] values;

                            // If the stream closes mid-data, GetValues returns false; the result
                            // stays corrupted and the consumed bytes are rewound.
                            if (GetValues(length, out values))
                            {
                                // readPosition now counts the header plus data bytes, so the
                                // copied PDU is the reply without slave id and CRC; the RTU layer
                                // copies it back into its frame for the CRC check.
                                byte[] pdu = new byte[readPosition];
                                Array.Copy(buffer, pdu, readPosition);
                                response = new ModbusResponseWithData<ushort[]>(CallStateEnum.Finished, (ModbusExceptionEnum)0, pdu, values);
                                goReset = false;
                            }
                            break;
                        case exceptionCode:
                            // For this function code the second header byte holds the exception
                            // code, not a byte count.
                            response = new ModbusResponse(exceptionCode, (ModbusExceptionEnum)numberOfBytesOrException);
                            goReset = false;
                            break;
                        default:
                            // An unexpected function code counts as corrupted data, and the stream
                            // is not rewound.
                            response = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                            goReset = false;
                            break;
                    }
                }
            }
            catch (TimeoutException)
            {
                // The timeout is reported as such, but goReset is still true, so the bytes read so
                // far are pushed back.
                response = new ModbusResponse(CallStateEnum.Timeout, null);
            }
            catch (Exception e)
            {
                // Other exceptions propagate after logging; the finally block still rewinds the
                // stream.
                logger.Error("Exception in ReadHoldingRegistersRequest.Parse(): ", e);
                throw;
            }
            finally
            {
                if (goReset)
                {
                    // Negative offset of the bytes consumed in this call, e.g. a two-byte header
                    // and 3 of 20 data bytes give Seek(-5).
                    int seekVal = -1 * this.readPosition;

                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.Append(" Parse: ReadPosition: ");
                        sb.Append(this.readPosition);
                        sb.Append(" Seek: ");
                        sb.Append(seekVal);

                        logger.Debug(sb.ToString());
                    }

                    this.network.Seek(seekVal, SeekOrigin.Current);

                    // readPosition is reset only on rewind; after a classified reply it keeps the
                    // PDU length.
                    this.readPosition = 0;
                }

                // The stream reference is dropped on every exit, so the request holds it only
                // while Parse runs.
                this.network = null;
            }

            return response;
        }

        /// <summary>
        /// Reads exactly length data bytes after the header, looping because one Read may return
        /// fewer bytes than asked. A zero count means the stream closed and yields false. A length
        /// of 0 reads nothing and returns an empty array.
        /// </summary>
        private bool GetValues(byte length, out ushort[] values)
        {
            int numberToRead = length;
            int bytesRead = 0;

            try
            {
                while (numberToRead > 0)
                {


                    int count = this.network.Read(this.buffer, this.readPosition + bytesRead, numberToRead);

                    if (count == 0) // stream closed
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("GetValues: stream closed.");                            
                        }
                        values = null;
                        return false;
                    }

                    bytesRead += count;
                    numberToRead -= count;

                }
            }
            finally
            {
                // Added even when a Read throws, so the rewind in Parse also covers partially read
                // data.
                this.readPosition += bytesRead;
            }


            // Each register is two bytes, big-endian, and decoding starts at buffer index 2, so
            // the two header bytes are expected at indices 0 and 1; for example, the bytes 0x01
            // 0x02 decode to 258.
            values = new ushort[length / 2];

            for (int i = 0; i < values.Length; i++)
            {
                values[i] = (ushort)((this.buffer[2 + (i * 2)] * 256) + this.buffer[2 + (i * 2) + 1]);
            }


            return true;
        }
    }
}
