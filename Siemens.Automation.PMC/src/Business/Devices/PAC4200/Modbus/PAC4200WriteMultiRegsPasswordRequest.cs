/*
 * Builds and parses a PAC4200 password-protected write of several holding registers. The
 * constructor lays out the request PDU and finishes it with a CRC. Parse reads the reply from the
 * shared stream and accepts either the matching function code, whose echoed start address and
 * count must equal the request's, or the exception code. On every other outcome Parse moves the
 * stream back over the bytes it consumed and resets readPosition.
 */
using System;
using System.Text;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Modbus.Util;
using Siemens.Automation.PMC.Protocols.Modbus;
using log4net;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus
{
    class PAC4200WriteMultiRegsPasswordRequest : ModbusRequest
    {
        private const Byte functionCode = 0x67;
        /// <summary>
        /// 0xE7 is 0x67 with the high bit set, the standard Modbus marker for an exception reply to
        /// that function.
        /// </summary>
        private const Byte exceptionCode = 0xE7;
        /// <summary>
        /// With this cap, the byte count 2 × 122 = 244 still fits the one-byte field at
        /// PduFrame[5].
        /// </summary>
        private const Int32 MaxNumberOfRegisterToWrite = 122;

        public PAC4200WriteMultiRegsPasswordRequest(byte slaveId, Int32 responseTimeout, UInt16 startAddress, UInt16[] values, UInt16 password)
            : base(slaveId, responseTimeout)
        {
            if (values.Length > MaxNumberOfRegisterToWrite)
            {
                throw new ArgumentOutOfRangeException("values", "The maximum number of registers to be written (which is 122) was exceeded.");
            }
            // A timeout of 0, as passed by the masters' NoResponse methods, marks the request as
            // expecting no reply.
            this.noResponse = responseTimeout == 0;

            // Holds 6 header bytes (function code, start address, register count, byte count), 2
            // bytes per value and 2 trailing bytes; for 3 values that is 8 + 6 = 14 bytes.
            PduFrame = new Byte[8 + 2 * values.Length];

            PduFrame[0] = functionCode;
            // High byte first: address 300 becomes 1 and 44.
            PduFrame[1] = (byte)(startAddress / 256);
            PduFrame[2] = (byte)(startAddress % 256);
            PduFrame[3] = (byte)(values.Length / 256);
            PduFrame[4] = (byte)(values.Length % 256);
            PduFrame[5] = (byte)(2 * values.Length);

            const Int32 payloadOffset = 6;

            for (int i = 0; i < values.Length; i++)
            {
                PduFrame[payloadOffset + (2 * i)] = (Byte)(values[i] / 256);
                PduFrame[payloadOffset + (2 * i) + 1] = (Byte)(values[i] % 256);
            }

            // The last two bytes hold the password while the CRC is computed over the whole frame,
            // then are overwritten by the two CRC bytes.
            PduFrame[PduFrame.Length - 2] = (Byte)(password / 256);
            PduFrame[PduFrame.Length - 1] = (Byte)(password % 256);

            var crc = CRC16.CalculateCrc(PduFrame, 0, PduFrame.Length);

            PduFrame[PduFrame.Length - 2] = crc[0];
            PduFrame[PduFrame.Length - 1] = crc[1];
        }

        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            // Starts as CorruptedDataReceived, which is returned for a failed header read, an
            // unexpected function code or a mismatching echo.
            IModbusResponse result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
            network = currNetwork;
            // done stays true on every path except a valid reply or an exception reply, and tells
            // the finally block to rewind.
            Boolean done = true;

            try
            {
                buffer = new Byte[253];

                byte responseFunctionCode;
                byte responseException;

                if (GetHeader(out responseFunctionCode, out responseException))
                {
                    if (responseFunctionCode == functionCode)
                    {
                        if (CheckAddressRegisters())
                        {
                            // Copy exact number of received bytes
                            byte[] data = new byte[readPosition];
                            Array.Copy(buffer, data, readPosition);

                            result = new ModbusResponse(CallStateEnum.Finished, data);
                            done = false; // Data read
                            return result;
                        }
                    }
                    else if (responseFunctionCode == exceptionCode)
                    {
                        result = new ModbusResponse(exceptionCode, (ModbusExceptionEnum)responseException);
                        done = false; // Exception response;
                        return result;
                    }
                }
            }
            catch (System.TimeoutException)
            {
                // A timeout leaves done true, so the stream is rewound before Timeout is returned.
                result = new ModbusResponse(CallStateEnum.Timeout, null);
            }
            catch (Exception e)
            {
                logger.Error("Exception in WriteMultipleRegistersRequest.Parse(): ", e);
                // Other exceptions are logged and rethrown; the finally block still rewinds the
                // stream and clears network.
                throw;
            }
            finally
            {
                if (done)
                {
                    // There was an error. Go back to last valid frame to be able to re-start
                    int seek = -readPosition;

                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder msg = new StringBuilder();
                        msg.Append(" Parse: ReadPosition: ");
                        msg.Append(readPosition);
                        msg.Append(" Seek: ");
                        msg.Append(seek);
                        logger.Debug(msg.ToString());
                    }
                    // Seeking back by readPosition puts the stream before every byte this parse
                    // consumed.
                    network.Seek(seek, System.IO.SeekOrigin.Current);
                    readPosition = 0;
                }
                network = null;
            }

            return result;
        }

        /// <summary>
        /// CheckAddressRegisters reads from the network stream the address of the first register successfully written (2 bytes) and
        /// the number of consecutive registers successfully written (2 bytes)
        /// </summary>
        /// <returns>Return true if it reads the registers addresses, false if there are errors with the stream reading.</returns>
        Boolean CheckAddressRegisters()
        {
            // Reads exactly three more bytes, looping because Read may return fewer than asked; a
            // 0 return means the stream closed.
            int FrameSize = 3;
            int Received = 0;

            try
            {
                // Synchronously requests the number of bytes required from network stream
                while (FrameSize > 0)
                {
                    var read = network.Read(buffer, readPosition + Received, FrameSize);

                    if (0 == read)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("CheckAddressRegisters: stream closed.");
                        }
                        return false;
                    }
                    Received += read;
                    FrameSize -= read;
                }
            }
            finally
            {
                // readPosition advances even on an early return, so a failed parse also rewinds
                // over these bytes.
                readPosition += Received;
            }

            // Bytes 1 to 4 of the request are its start address and register count, and the reply
            // must repeat them at the same buffer positions.
            for (int index = 1; index < 5; index++)
            {
                if (this.PduFrame[index] != buffer[index])
                {
                    return false;
                }
            }
            return true;
         }
    }
}
