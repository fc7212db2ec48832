/*
 * Builds a write-single-coil request (function code 0x05) for one address and parses the device's
 * reply. The constructor encodes the coil state as 0xFF00 for on or 0x0000 for off, and sets
 * noResponse when the timeout is zero. Parse reads the header. For a regular reply, CheckTail
 * reads three more bytes and requires bytes 1–4 to match the request, so the device must echo both
 * address and state. network, buffer and readPosition are shared with the base class, and any
 * reply that is neither matched nor an exception is rewound by readPosition.
 */
using System;
using System.Text;
using System.IO;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
    public class WriteSingleCoilRequest : ModbusRequest
    {
        private const byte functionCode = 0x05;
        private const byte exceptionCode = functionCode + 0x80;

        public WriteSingleCoilRequest(byte slaveId, int responseTimeout, ushort startAddress, bool value)
            : base(slaveId, responseTimeout)
        {

            // A zero timeout means no reply is awaited.
            noResponse = responseTimeout == 0;

            // For example, address 19 switched on gives 05 00 13 FF 00.
            PduFrame = new byte[] { functionCode,
                    (byte)(startAddress / 256), 
                    (byte) (startAddress % 256), 
                    (value ? (byte)0xFF : (byte)0x00), 
                    (byte)0x00 };
        }

        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            // Thrown before network is set, so the finally block never runs with a null stream.
            if (currNetwork == null)
            {
                throw new ArgumentNullException("currNetwork");
            }

            // Corrupted stays the result if the header read fails or the echo does not match.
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
                        // A literal equal to the functionCode constant, which the local byte of
                        // that name hides here.
                        case 0x05:
                            if (CheckTail())
                            {
                                Byte[] message = new Byte[readPosition];
                                Array.Copy(buffer, message, readPosition);
                                result = new ModbusResponse(CallStateEnum.Finished, message);
                                shouldSeekBackInStream = false;
                            }
                            break;

                        case exceptionCode:
                            // opCode holds the exception code in this case, and the reply is
                            // consumed, not rewound.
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
                // A timeout is reported as a result state, and the finally block still rewinds.
                result = new ModbusResponse(CallStateEnum.Timeout, null);
            }
            catch (Exception e)
            {
                logger.Error("Exception in WriteSingleCoilRequest.Parse(): ", e);
                throw;
            }
            finally
            {
                if (shouldSeekBackInStream)
                {
                    // Rewinds to where Parse began; for example, readPosition 6 gives Seek(-6).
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
        private bool CheckTail()
        {
            // Three further bytes are needed to complete the echoed fields, and partial reads loop
            // until done. It returns false on stream end and also on any mismatch.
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
                // Counted in finally, so a partial read is still rewound by Parse.
                readPosition += tempReadPosition;
            }

            // check values between comand and response
            for (int iter = 1; iter < 5; iter++)
            {
                // Fixed buffer indexes 1–4 are checked against request bytes 1–4: address high
                // byte, address low byte, then the 0xFF or 0x00 state byte and 0x00.
                if (PduFrame[iter] != buffer[iter]) //the tail part
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}
