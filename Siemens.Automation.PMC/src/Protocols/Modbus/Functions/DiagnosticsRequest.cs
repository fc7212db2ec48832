/*
 * Builds a five-byte diagnostics PDU (function code 0x08, a sub-function value and a data word)
 * and parses the device's reply from a WriteThroughStream. Parse reads the two header bytes
 * through the base class's GetHeader. For a normal reply it then reads one sub-function byte and a
 * two-byte data word with its own helpers. All three helpers share the inherited buffer and
 * readPosition, so they must run in this order. A full reply becomes a
 * ModbusResponseWithData<ushort> and an exception reply a ModbusResponse; on any other outcome the
 * stream is seeked back over the bytes consumed.
 */
using System;
using System.Diagnostics;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
    /// <summary>
    /// A diagnostics request.
    /// </summary>
    public class DiagnosticsRequest  : ModbusRequest 
    {
        private const byte functionCode = 0x08;
        /// <summary>
        /// The request's function code with the high bit set, which marks an exception reply.
        /// </summary>
        private const byte exceptionCode = 0x88;

        public DiagnosticsRequest(byte slaveId, int responseTimeout, DiagnosticsSubFuncCodeEnum subFunctionCode, ushort sentData) : base(slaveId, responseTimeout)
        {
            // Both 16-bit values are split most-significant byte first, e.g. sentData 258 gives
            // PduFrame[3] = 1 and PduFrame[4] = 2.
            PduFrame = new byte[5];
            PduFrame[0] = functionCode;
            PduFrame[1] = (byte) ((ushort) subFunctionCode / 256);
            PduFrame[2] = (byte) ((ushort) subFunctionCode % 256);
            PduFrame[3] = (byte) (sentData / 256);
            PduFrame[4] = (byte) (sentData % 256);
        }

        /// <summary>
        /// Parses a stream to retrieve a modbus response.
        /// </summary>
        /// <param name="currNetwork">A network stream</param>
        /// <returns>A modbus response</returns>
        /// <returns name="SingleRegisterRequestValue"> Diagnostics Request Response.</returns>
        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            // This is what the caller gets if GetHeader reports a closed stream, since no case of
            // the switch then runs.
            IModbusResponse modbusResponse = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
            network = currNetwork;
            // Stays true on every path except a complete reply or an exception reply, so the
            // finally block rewinds the stream on failures, unknown codes and timeouts alike.
            bool savePosition = true;

            try
            {
                // Set array with enough space for data.
                buffer = new byte[253];

                // the first 2 bytes are the function code + the exception code
                byte functionCode, byteAfterFunctionCode;
                // GetHeader writes the two header bytes at buffer[readPosition..], which are
                // buffer[0] and buffer[1] when readPosition starts at 0.
                if (GetHeader(out functionCode, out byteAfterFunctionCode))
                {
                    switch (functionCode)
                    {
                        case 0x08:
                            ushort subFunCode, registerValue;
                            // Short-circuit order matters: GetValues runs only after the
                            // sub-function byte has been read, so the data word lands at buffer[3]
                            // and buffer[4].
                            if (GetSubFunctionCode(out subFunCode) && GetValues(out registerValue))
                            {
                                // readPosition now counts every byte consumed, e.g. 2 header + 1
                                // sub-function + 2 data = 5 when it started at 0, and exactly that
                                // many bytes are copied out.
                                byte[] newRawData = new byte[readPosition];
                                Array.Copy(buffer, newRawData, readPosition);
                                modbusResponse = new ModbusResponseWithData<ushort>(CallStateEnum.Finished, ModbusExceptionEnum.None, newRawData, registerValue);
                                savePosition = false;
                            }
                            break;
                        case exceptionCode:
                            // This constructor of ModbusResponse sets the call state to
                            // ModbusException and stores the function byte plus the exception code
                            // as its two-byte data.
                            modbusResponse = new ModbusResponse(exceptionCode, (ModbusExceptionEnum)byteAfterFunctionCode);
                            savePosition = false;
                            break;
                        default:
                            // An unknown function byte leaves savePosition true, so the header
                            // bytes are pushed back to the stream.
                            modbusResponse = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                            break;
                    }
                }
            }
            catch (TimeoutException)
            {
                // The finally block still runs and rewinds the stream over whatever was read
                // before the timeout.
                modbusResponse = new ModbusResponse(CallStateEnum.Timeout, null);
            }
            catch (Exception ex)
            {
                logger.Error("Exception in ReadHoldingRegistersRequest.Parse(): ", ex);
                // The exception is logged and rethrown, but the finally block still rewinds the
                // stream and clears the network field first.
                throw;
            }
            finally
            {
                if (savePosition)
                {
                    // Negative offset that undoes all reads, e.g. a header read followed by a
                    // closed stream leaves readPosition 2 and seeks by -2.
                    int seek = 0 - readPosition;
                    if (logger.IsDebugEnabled)
                    {
                        string tempstr = " Parse: ReadPosition: " + readPosition + " Seek: " + seek;
                        logger.Debug(tempstr);
                    }
                    network.Seek(seek, System.IO.SeekOrigin.Current); //returns to the beginning of the header
                    readPosition = 0;
                }
                // Drops the stream reference so the helpers only work with a stream supplied by a
                // later Parse call.
                network = null;
            }
            return modbusResponse;
        }

        /// <summary>
        /// Reads exactly one byte, looping until it arrives; a zero-byte Read means the stream
        /// closed, and the finally block still adds any bytes received to readPosition.
        /// </summary>
        private bool GetSubFunctionCode(out ushort  subfunctionCode)
        {
            int amount = 1;
            int gotBytes = 0;

           try
            {
                while (amount > 0)
                {
                    int bytesRead = network.Read(buffer, readPosition + gotBytes, amount);
                    if (bytesRead == 0)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("GetSubFunctionCode: stream closed.");
                        subfunctionCode = 0;
                        return false;
                    }
                    gotBytes += bytesRead;
                    amount -= bytesRead;
                }
            }
            finally
            {
                // Advances the stream buffer position
                readPosition += gotBytes;
            }
            // Reads a fixed index, so it relies on the two header bytes having been read first at
            // buffer[0] and buffer[1].
            subfunctionCode = (ushort)(buffer[2]);
            if (logger.IsDebugEnabled)
                logger.Debug("SubFunctionCode: ok.");
            return true;
        }

        private bool GetValues(out ushort value)
        {
            int amount = 2;
            int gotBytes = 0;
            try
            {
                while (amount > 0)
                {
                    int bytesRead = network.Read(buffer, readPosition + gotBytes, amount);
                    if (bytesRead == 0)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("GetValues: stream closed.");
                        value = 0;
                        return false;
                    }
                    gotBytes += bytesRead;
                    amount -= bytesRead;
                }
            }
            finally
            {
                // Advances the stream buffer position
                readPosition += gotBytes;
            }
            // Combines the two bytes most-significant first, e.g. 0x12 and 0x34 give 0x1234 =
            // 4660.
            value = (ushort)(buffer[3] * 256 + buffer[4]);
            return true;
        }
   }
}
