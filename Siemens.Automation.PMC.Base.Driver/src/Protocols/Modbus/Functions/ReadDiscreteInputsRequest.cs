using System;
using System.Text;
using System.IO;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions
{
    /// <summary>
    /// Builds a Modbus read discrete inputs request (0x02) and unpacks the reply bits into one bool
    /// per requested input.
    /// </summary>
    public class ReadDiscreteInputsRequest : ModbusRequest
    {
        private const byte functionCode = 0x02;
        private const byte exceptionCode = functionCode + 0x80;

        /// <summary>
        /// Up to 2000 inputs may be requested; the exception message quotes 125.
        /// </summary>
        private const int maxNumberOfRegisters = 2000;

        private readonly ushort requestedNumber;

        /// <summary>
        /// The protected constructor runs first and stores the requested count, so it is set even
        /// if the range check below throws.
        /// </summary>
        public ReadDiscreteInputsRequest(byte slaveId, int responseTimeout, ushort startAddress, ushort numberOfRegisters)
            : this(slaveId, responseTimeout, numberOfRegisters)
        {
            if (numberOfRegisters > maxNumberOfRegisters)
            {
                throw new ArgumentOutOfRangeException("numberOfRegisters", "The maximum number of registers to be read (which is 125) was exceeded.");
            }

            // Addresses and counts are sent big-endian: 300 becomes 0x01, 0x2C.
            PduFrame = new byte[] { functionCode,
                (byte)(startAddress / 256),
                (byte) (startAddress % 256),
                (byte) (numberOfRegisters / 256),
                (byte) (numberOfRegisters % 256) };
        }

        /// <summary>
        /// Stores only the requested count; PduFrame is left for the caller to set.
        /// </summary>
        protected ReadDiscreteInputsRequest(byte slaveId, int responseTimeout, ushort numberOfRegisters)
            : base(slaveId, responseTimeout)
        {
            this.requestedNumber = numberOfRegisters;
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
                byte dataLength;

                if (GetHeader(out functionCode, out dataLength))
                {
                    byte byteCount;
                    switch (functionCode)
                    {
                        case ReadDiscreteInputsRequest.functionCode:
                            byteCount = dataLength;
                            break;

                        case exceptionCode:
                            result = new ModbusResponse(exceptionCode, (ModbusExceptionEnum)dataLength);
                            shouldSeekBackInStream = false;
                            // Returning from inside try still runs the finally, which skips the
                            // rewind because the flag was cleared.
                            return result;

                        default:
                            result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                            return result;

                    }
                    bool[] values;
                    if (GetValues(byteCount, out values))
                    {
                        byte[] message = new Byte[readPosition];
                        Array.Copy(buffer, message, readPosition);
                        result = new ModbusResponseWithData<bool[]>(CallStateEnum.Finished, default(ModbusExceptionEnum), message, values);
                        shouldSeekBackInStream = false;
                    }
                }
            }
            catch (TimeoutException)
            {
                result = new ModbusResponse(CallStateEnum.Timeout, null); ;
            }
            catch (Exception ex)
            {
                logger.Error("Exception in ReadHoldingRegistersRequest.Parse(): ", ex);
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
        /// get the values (1byte each) in the length and position from buffer
        /// </summary>
        /// <param name="length">byte size of the values, two bytes per register</param>
        /// <param name="values">the read values</param>
        private bool GetValues(byte length, out bool[] values)
        {
            int rest = length;
            Int32 tempReadPosition = 0;

            try
            {
                while (rest > 0)
                {
                    int read = network.Read(buffer, readPosition + tempReadPosition, rest);
                    if (read == 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("GetValues: stream closed.");
                        }
                        values = null;
                        return false;
                    }
                    else
                    {
                        tempReadPosition += read;
                        rest -= read;
                    }
                }
            }
            finally
            {
                readPosition += tempReadPosition;
            }

            // One bool per requested input, not per received bit, so trailing padding bits in the
            // last byte are ignored.
            values = new bool[requestedNumber];
            for (int j = 0; j < values.Length; j++)
            {
                //for inputs with address > 0 we need a shift
                int shiftRest = (j % 8);
                int shiftByte = (j / 8);
                // Bits are packed least significant first: input 10 is bit 2 of the second data
                // byte.
                byte mask = (byte)(1 << shiftRest);

                // Data starts at buffer offset 2, after the function code and byte count; a byte
                // count too small for the requested inputs is not checked here.
                values[j] = ((buffer[shiftByte + 2] & mask) != 0);
            }


            return true;
        }

        #endregion

    }
}
