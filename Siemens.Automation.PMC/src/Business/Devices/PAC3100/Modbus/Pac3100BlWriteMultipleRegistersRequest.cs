/*
 * Builds and parses a Modbus write-multiple-registers request (function code 16) for the PAC3100.
 * The constructor encodes the whole PDU once, in big-endian order: function code, start address,
 * register count, byte count, then each value with its high byte first. Parse reads the reply
 * header through the base class. For a normal reply, CheckAddressRegisters reads three more bytes
 * and requires bytes 1 and 2 of the buffer to echo the request's start address bytes. An exception
 * reply (code 144) becomes an exception response. In every other outcome, including a timeout, the
 * stream is sought back by the number of bytes consumed and readPosition is reset to zero.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC3100.Modbus
{
    using System;
    using System.IO;
    using System.Text;
    using log4net;
    using PMC.Protocols.Modbus;
    using PMC.Protocols.Modbus.Functions;

    /// <summary>
    /// Summary description for WriteMultipleRegistersRequest.
    /// </summary>
    public class Pac3100BlWriteMultipleRegistersRequest : ModbusRequest
    {
        private const byte functionCode = 16;
        /// <summary>
        /// This is 144 (0x90): the function code with its high bit set, which marks a Modbus
        /// exception reply.
        /// </summary>
        private const byte  exceptionCode = 128 + 16;
        /// <summary>
        /// The cap keeps the byte count in one byte and the PDU small: 123 registers give 246 data
        /// bytes and a PDU of 252 bytes.
        /// </summary>
        private const int MaxNumberOfRegisterToWrite = 123;

        public Pac3100BlWriteMultipleRegistersRequest(byte slaveId, int responseTimeout, ushort startAddress, ushort[] values) : base(slaveId, responseTimeout)
        {
            // For example, 124 values throw here. A null array fails on the Length access with a
            // NullReferenceException.
            if (values.Length > MaxNumberOfRegisterToWrite)
            {
                throw new ArgumentOutOfRangeException("values", "The maximum number of registers to be written (which is " + MaxNumberOfRegisterToWrite + ") was exceeded.");
            }

            // A response timeout of zero marks the request as one that expects no reply.
            noResponse = (responseTimeout == 0);

            //---------- prepare PDU ----------
            //function + startaddress + rangecounter + bytecounter
            var pDU = new byte[6 + 2 * values.Length];
            //---------- initialize the PDU ----------
            //function
            pDU[0] = functionCode;
            //starting address
            pDU[1] = (byte)(startAddress / 0x100);
            // For example, startAddress 0x1234 is stored as 0x12 at index 1 and 0x34 at index 2.
            pDU[2] = (byte)(startAddress % 0x100);
            //range counter
            pDU[3] = (byte)(values.Length / 0x100);
            // The register count is stored high byte then low byte; 5 values give 0x00 and 0x05.
            pDU[4] = (byte)(values.Length % 0x100);
            
            //total bytecounter
            pDU[5] = (byte)(2 * values.Length);
            // Register data starts right after the 6-byte header. Value 0x0102 becomes 0x01
            // followed by 0x02.
            int offset = 6;
            foreach (ushort value in values)
            {
                pDU[offset] = (byte)(value / 0x100);
                offset++;
                pDU[offset] = (byte)(value % 0x100);
                offset++;
            }
            PduFrame = pDU;
        }

        public override IModbusResponse Parse(PMC.Protocols.Modbus.WriteThroughStream currNetwork)
        {
            // This default stands whenever GetHeader fails or the address check fails, and in
            // those cases the stream is rewound.
            IModbusResponse response = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
            //---------------------------------------- parse response ----------------------------------
            network = currNetwork;
            // Only a successful reply or an exception reply clears this flag, so every other path
            // rewinds the consumed bytes in the finally block.
            bool finallyBlock = true;

            try
            {
                // The buffer is allocated anew on each Parse call; its 253 bytes are larger than
                // any PDU this class builds.
                buffer = new byte[253];
                byte returnedFunctionCode;
                byte exception;
                if (GetHeader(out returnedFunctionCode, out exception))
                {
                    if (returnedFunctionCode == functionCode)
                    {
                        if (CheckAddressRegisters())
                        {
                            // Copies every byte consumed so far, header included, into the
                            // response data.
                            var dataArray = new byte[readPosition];
                            Array.Copy(buffer, dataArray, readPosition);
                            response = new ModbusResponse(CallStateEnum.Finished, dataArray);
                            finallyBlock = false;
                        }
                    }
                    else if (returnedFunctionCode == exceptionCode)
                    {
                        // The response carries the exception function code and the device's
                        // exception byte.
                        response = new ModbusResponse((byte)(128 + 16), (ModbusExceptionEnum)exception);
                        finallyBlock = false;
                    }
                    else
                    {
                        // Any other function code is treated as corrupted data and the stream is
                        // rewound.
                        response = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                    }
                }
            }
            catch (TimeoutException)
            {
                // A timeout still rewinds the stream, because finallyBlock is still true.
                response = new ModbusResponse(CallStateEnum.Timeout, null);
            }
            catch (Exception e)
            {
                logger.Error("Exception in WriteMultipleRegistersRequest.Parse(): ", e);
                // Other exceptions are logged and rethrown; the finally block still rewinds and
                // clears network.
                throw;
            }
            finally
            {
                if (finallyBlock)
                {
                    // Seek necessary
                    int seek = 0 - readPosition;

                    if (logger.IsDebugEnabled)
                    {
                        var sb = new StringBuilder();
                        sb.Append(" Parse: ReadPosition: ");
                        sb.Append(readPosition);
                        sb.Append(" Seek: ");
                        sb.Append(seek);
                        logger.Debug(sb.ToString());
                    }
                    // This moves back by exactly the bytes consumed. For example, a readPosition
                    // of 4 gives Seek(-4, Current).
                    network.Seek(seek, SeekOrigin.Current);
                    readPosition = 0;
                }

                // The stream reference is cleared on every path, so it is only valid during one
                // Parse call.
                network = null;
            }
            return response;
        }

        /// <summary>
        /// Reads exactly three bytes after the header and checks the two start-address bytes. It
        /// returns false if the stream ends or the address does not match.
        /// </summary>
        private bool CheckAddressRegisters()
        {
            int i = 3;
            int h = 0;
            try
            {
                while (i > 0)
                {
                    // Read may return fewer bytes than asked for, so the loop keeps a running
                    // count: h counts bytes received and i counts bytes still missing.
                    int an = network.Read(buffer, readPosition + h, i);

                    // A read of zero bytes ends the check with false.
                    if (an == 0)
                    {
                        //--- Timeout or stream closed. Leave the loop. ---
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("CheckAddressRegisters: stream closed.");
                        }
                        return false;
                    }

                    h += an;
                    i -= an;
                }
            }
            finally
            {
                // readPosition is advanced in a finally block, so even partial reads, or reads cut
                // short by an exception, are included in the later rewind.
                readPosition += h;
            }
            //--- compare address ---
            for (int j = 1; j < 3; j++)
            {
                // The comparison covers indices 1 and 2 only, which are the high and low
                // start-address bytes of the request.
                if (PduFrame[j] != buffer[j])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
