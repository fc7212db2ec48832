/*
 * Builds a write-multiple-registers request (function code 0x10) from either 16-bit values or raw
 * bytes, and checks the device's reply against it. Both constructors lay out the PDU as function
 * code, start address, register count, byte count and data, all big-endian, and both set
 * noResponse when the timeout is zero. Parse reads the header. For a regular reply,
 * CheckAddressRegisters reads three more bytes and compares the echoed address and count with
 * bytes 1–4 of the stored PduFrame. network, buffer and readPosition are shared with the base
 * class, and a reply that fails these checks and is not an exception is rewound in the stream by
 * readPosition.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
    public class WriteMultipleRegistersRequest : ModbusRequest
    {
        private const byte functionCode = 0x10;
        private const byte exceptionCode = functionCode + 0x80;

        /// <summary>
        /// With 123 registers, the byte count field holds 246, which still fits in one byte.
        /// </summary>
        private const int MaxNumberOfRegisterToWrite = 123;

        public WriteMultipleRegistersRequest(byte slaveId, int responseTimeout, UInt16 startAddress, UInt16[] values)
            : base(slaveId, responseTimeout)
        {
            if (values.Length > MaxNumberOfRegisterToWrite)
            {
                throw new ArgumentOutOfRangeException("values", "The maximum number of registers to be written (which is 123) was exceeded.");
            }

            // A zero timeout marks the request as expecting no reply.
            noResponse = responseTimeout == 0;

            // Six header bytes plus two per register. For example, values {0x1234} at address 10
            // produce 10 00 0A 00 01 02 12 34.
            byte[] temp = new byte[6 + 2 * values.Length];
            temp[0] = functionCode;
            temp[1] = (byte)(startAddress / 256);
            temp[2] = (byte)(startAddress % 256);
            temp[3] = (byte)(values.Length / 256);
            temp[4] = (byte)(values.Length % 256);
            // The byte count of the data that follows, two per register.
            temp[5] = (byte)(2 * values.Length);

            int temp_count = 6;

            foreach (UInt16 val in values)
            {
                // Each value is written high byte first.
                temp[temp_count] = (byte)(val / 256);
                temp_count++;
                temp[temp_count] = (byte)(val % 256);
                temp_count++;
            }

            PduFrame = temp;
        }

        public WriteMultipleRegistersRequest(byte slaveId, int responseTimeout, UInt16 startAddress, byte[] values)
            : base(slaveId, responseTimeout)
        {
            // Odd byte counts round up; for example, 5 bytes give 3 registers and a 6-byte data
            // field.
            int numberOfRegisters = values.Length / 2 + values.Length % 2;
            if (numberOfRegisters > MaxNumberOfRegisterToWrite)
            {
                throw new ArgumentOutOfRangeException("values", "The maximum number of registers to be written (which is 123) was exceeded.");
            }

            noResponse = responseTimeout == 0;

            byte[] temp = new byte[6 + 2 * numberOfRegisters];
            temp[0] = functionCode;
            temp[1] = (byte)(startAddress / 256);
            temp[2] = (byte)(startAddress % 256);
            temp[3] = (byte)(numberOfRegisters / 256);
            temp[4] = (byte)(numberOfRegisters % 256);
            temp[5] = (byte)(2 * numberOfRegisters);

            // The raw bytes are copied as given; an odd length leaves the last byte as zero padding.
            values.CopyTo(temp, 6);

            PduFrame = temp;
        }

        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            // The default corrupted state covers a failed header read.
            IModbusResponse result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
            network = currNetwork;

            Boolean shouldSeekBackInStream = true;
            try
            {
                buffer = new byte[SerialDataFieldLength - 2];

                byte functionCode;
                byte opCode;
                if (GetHeader(out functionCode, out opCode))
                {
                    switch (functionCode)
                    {
                        // Same value as the functionCode constant, which the local byte of that
                        // name hides here.
                        case 0x10:
                            // A mismatched echo or a stream end leaves the corrupted result, and
                            // the stream is rewound.
                            if (CheckAddressRegisters())
                            {
                                Byte[] message = new Byte[readPosition];
                                Array.Copy(buffer, message, readPosition);
                                result = new ModbusResponse(CallStateEnum.Finished, message);
                                shouldSeekBackInStream = false;
                            }
                            break;

                        case exceptionCode:
                            // The second header byte is the exception code; the reply is consumed
                            // without a rewind.
                            result = new ModbusResponse(exceptionCode, (ModbusExceptionEnum)opCode);
                            shouldSeekBackInStream = false;
                            break;

                        default:
                            result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                            break;
                    }
                }
            }
            catch (TimeoutException)
            {
                // A timeout becomes a result state, and the bytes read are rewound.
                result = new ModbusResponse(CallStateEnum.Timeout, null);
            }
            catch (Exception e)
            {
                logger.Error("Exception in WriteMultipleRegistersRequest.Parse(): ", e);
                throw;
            }
            finally
            {
                if (shouldSeekBackInStream)
                {
                    // Rewinds to where Parse began; for example, readPosition 5 gives Seek(-5).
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
                    readPosition = 0;
                }
                network = null;
            }

            return result;
        }

        #region help functions
        /// <summary>
        /// Some devicehost don't reply up until the high limit of 124 write registers, 
        /// therefore the ones from the regular response are compared
        /// </summary>
        /// <returns>false on stream end, true otherwise</returns>
        private bool CheckAddressRegisters()
        {
            // Reads three further bytes, looping over partial reads. Besides stream end, it also
            // returns false when the echo differs from the request.
            int length = 3;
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
                            logger.Debug("CheckAddressRegisters: stream closed.");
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
                // Counted in finally so Parse also rewinds bytes from a partial read.
                readPosition += tempReadPosition;
            }

            // check values between comand and response
            for (int iter = 1; iter < 5; iter++)
            {
                // Compares fixed buffer indexes 1–4, the start address and register count, with
                // the request, not offsets from readPosition.
                if (PduFrame[iter] != buffer[iter])
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
