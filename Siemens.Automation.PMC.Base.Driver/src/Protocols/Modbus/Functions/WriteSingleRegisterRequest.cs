using System;
using System.Text;
using System.IO;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions
{
    /// <summary>
    /// Builds a Modbus write single register request (0x06) and accepts a reply that echoes the
    /// request.
    /// </summary>
    public class WriteSingleRegisterRequest : ModbusRequest
    {
        private const byte functionCode = 0x06;
        private const byte exceptionCode = functionCode + 0x80;

        public WriteSingleRegisterRequest(byte slaveId, int responseTimeout, UInt16 startAddress, UInt16 value)
            : base(slaveId, responseTimeout)
        {

            // A zero timeout marks the request as not expecting a reply.
            noResponse = responseTimeout == 0;

            // Address and value are both sent big-endian: 300 becomes 0x01, 0x2C.
            PduFrame = new byte[] { functionCode, 
                    (byte)(startAddress / 256), 
                    (byte) (startAddress % 256), 
                    (byte) (value / 256), 
                    (byte) (value % 256) };
        }

        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            if (currNetwork == null)
            {
                throw new ArgumentNullException("currNetwork");
            }

            IModbusResponse result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
            network = currNetwork;

            Boolean shouldSeekBackInStream = true;
            try
            {
                buffer = new byte[253];

                byte functionCode;
                byte opCode;
                if (GetHeader(out functionCode, out opCode))
                {
                    switch (functionCode)
                    {
                        // This literal is the same value as functionCode, 0x06.
                        case 0x06:
                            if (CheckTail())
                            {
                                Byte[] message = new Byte[readPosition];
                                Array.Copy(buffer, message, readPosition);
                                result = new ModbusResponse(CallStateEnum.Finished, message);
                                shouldSeekBackInStream = false;
                            }
                            break;

                        case exceptionCode:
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
                result = new ModbusResponse(CallStateEnum.Timeout, null);
            }
            catch (Exception e)
            {
                logger.Error("Exception in WriteSingleRegisterRequest.Parse(): ", e);
                throw;
            }
            finally
            {
                if (shouldSeekBackInStream)
                {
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
                readPosition += tempReadPosition;
            }

            // check values between comand and response
            for (int iter = 1; iter < 5; iter++)
            {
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
