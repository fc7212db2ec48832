/*
 * Builds a Modbus read input registers request and parses the device's reply from a stream. Each
 * constructor packs a function code, start address and register count into PduFrame, high byte
 * first. Parse keeps the stream in the network field and reads the header through GetHeader.
 * GetValues then reads the data into buffer and decodes the registers, adding what it reads to
 * readPosition. If no complete reply or exception reply is recognised, the finally block seeks the
 * stream back by readPosition, returning the consumed bytes to it.
 */
using System;
using System.Text;
using System.IO;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
    public class ReadInputRegistersRequest : ModbusRequest
    {
        private const byte functionCode = 0x04;
        /// <summary>
        /// 0x04 + 0x80 gives 0x84, the code a device answers with on an exception.
        /// </summary>
        private const byte exceptionCode = functionCode + 0x80;

        /// <summary>
        /// 125 registers give 250 data bytes, which still fits the byte count field.
        /// </summary>
        private const int MaxNumberOfRegisters = 125;

        /// <summary>
        /// A count above 125 is rejected before any frame is built; address 300, for example, is
        /// packed as 0x01 then 0x2C.
        /// </summary>
        public ReadInputRegistersRequest(byte slaveId, int responseTimeout, UInt16 startAddress, UInt16 numberOfRegisters)
            : base(slaveId, responseTimeout)
        {
            if (numberOfRegisters > MaxNumberOfRegisters)
            {
                throw new ArgumentOutOfRangeException("numberOfRegisters", "The maximum number of registers to be read (which is 125) was exceeded.");
            }

            PduFrame = new byte[] { functionCode,
                    (byte)(startAddress / 256), 
                    (byte) (startAddress % 256), 
                    (byte) (numberOfRegisters / 256), 
                    (byte) (numberOfRegisters % 256)};
        }

        // Used to Read HMI Classic Identification
        public ReadInputRegistersRequest(byte slaveId, int responseTimeout, UInt16 startAddress, UInt16 numberOfRegisters, byte functionCode)
           : base(slaveId, responseTimeout)
        {
            if (numberOfRegisters > MaxNumberOfRegisters)
            {
                throw new ArgumentOutOfRangeException("numberOfRegisters", "The maximum number of registers to be read (which is 125) was exceeded.");
            }

            // The caller's function code replaces 0x04 as the first byte; Parse still accepts a
            // reply carrying it because it compares against PduFrame[0].
            PduFrame = new byte[] { functionCode,
                    (byte)(startAddress / 256),
                    (byte) (startAddress % 256),
                    (byte) (numberOfRegisters / 256),
                    (byte) (numberOfRegisters % 256)};
        }


        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            // Starts as corrupted data, so any path that fails to read the header returns this
            // value.
            IModbusResponse result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
            network = currNetwork;

            Boolean shouldSeekBackInStream = true;
            try
            {
                buffer = new byte[SerialDataFieldLength - 2];

                byte functionCode;
                byte byteCount;
                if (GetHeader(out functionCode, out byteCount))
                {
                    // A reply code equal to the one sent, including a custom code from the second
                    // constructor, is mapped to 0x04 and takes the data case; any other code
                    // passes through unchanged.
                    switch (functionCode == PduFrame[0] ? (byte)0x04 : functionCode)
                    {
                        case exceptionCode:
                            // In an exception reply the second header byte holds the exception
                            // code, not a byte count.
                            result = new ModbusResponse(exceptionCode, (ModbusExceptionEnum)byteCount);
                            shouldSeekBackInStream = false;
                            return result;
                        
                        // This literal is the same value as functionCode, 0x04.
                        case 0x04:
                            // NumberOfRegisters is not set by either constructor here, so this
                            // check relies on the value ModbusRequest provides.
                            if (byteCount < NumberOfRegisters * 2)
                            {
                                result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                                return result;
                            }
                            break;

                        default:
                            result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                            return result;

                    }

                    ushort[] values;
                    // If the stream ends early, result stays as corrupted data and the finally
                    // block rewinds.
                    if (GetValues(byteCount, out values))
                    {
                        // readPosition counts every byte read for this reply, so message holds the
                        // raw reply: 2 header bytes plus 4 data bytes give 6.
                        Byte[] message = new Byte[readPosition];
                        Array.Copy(buffer, message, readPosition);
                        result = new ModbusResponseWithData<ushort[]>(CallStateEnum.Finished, default(ModbusExceptionEnum), message, values);
                        shouldSeekBackInStream = false;
                    }
                }
            }
            catch (TimeoutException)
            {
                // A timeout leaves shouldSeekBackInStream true, so the partial read is rewound as
                // well.
                result = new ModbusResponse(CallStateEnum.Timeout, null); ;
            }
            catch (Exception e)
            {
                logger.Error("Exception in ReadHoldingRegistersRequest.Parse(): ", e);
                // Other exceptions are rethrown after logging; the finally block still runs first.
                throw;
            }
            finally
            {
                if (shouldSeekBackInStream)
                {
                    // Negative, so a seek from SeekOrigin.Current moves back over every byte
                    // consumed in this call.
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
                    // Rewinds currNetwork directly; it is the same stream as network.
                    currNetwork.Seek(seekNumber, SeekOrigin.Current);
                    // Reset only after rewinding; on success readPosition keeps the length of the
                    // reply.
                    readPosition = 0;
                }
                // network is set only for the duration of Parse, so the helpers depend on being
                // called from within it.
                network = null;
            }

            return result;
        }

        #region help functions

        /// <summary>
        /// get the values (2 bytes each) in the length and position from buffer
        /// </summary>
        /// <param name="length">byte size of the values, two bytes per register</param>
        /// <param name="values">the read values</param>
        private bool GetValues(byte length, out ushort[] values)
        {
            // rest counts the bytes still wanted; Read may return fewer, so the loop repeats until
            // all length bytes have arrived.
            int rest = length;
            int tempReadPosition = 0;

            try
            {
                while (rest > 0)
                {
                    // Each read lands right after the bytes already buffered, at readPosition plus
                    // what this loop has read so far.
                    int read = network.Read(buffer, readPosition + tempReadPosition, rest);
                    // A zero-byte read means the stream has ended, so decoding is abandoned.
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
                // Runs even on an exception or an early return, so the rewind in Parse also covers
                // partially read data.
                readPosition += tempReadPosition;
            }

            // An odd byte count drops the last byte: 5 bytes give 2 values.
            values = new UInt16[length / 2];
            for (int j = 0; j < values.Length; j++)
            {
                // Data starts at buffer offset 2, after the function code and byte count; each
                // register is big-endian.
                values[j] = (UInt16)(buffer[2 + j * 2] * 256 + buffer[2 + j * 2 + 1]);
            }

            return true;
        }

        #endregion

    }
}
