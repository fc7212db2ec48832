/*
 * Builds a Read Input Registers (0x04) request PDU and parses the matching reply from a network
 * stream into an array of 16-bit register values. The constructor checks the register count and
 * encodes the PDU. Parse reads the header through the base class, checks the reported byte count
 * against the request, then calls GetValues to fill the buffer and decode the values. Parse and
 * GetValues share the base fields buffer, readPosition and network. On some failures, Parse seeks
 * the stream back by readPosition so the consumed bytes can be read again.
 */
using System;
using System.Text;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions
{
    public class ReadInputRegistersRequest : ModbusRequest
    {
        #region private fields

        private const byte functionCode = 0x04;
        private const byte exceptionCode = 0x84;
        /// <summary>
        /// At 125 registers, the reply carries 250 data bytes.
        /// </summary>
        private const int MaxNumberOfRegisters = 125;

        #endregion private fields

         #region constructors
         public ReadInputRegistersRequest(byte slaveId, int responseTimeout, ushort startAddress, ushort numberOfRegisters)
             : base(slaveId, responseTimeout)
		{
            if (numberOfRegisters > MaxNumberOfRegisters)
			{
                throw new ArgumentOutOfRangeException("numberOfRegisters", "The maximum number of registers to be read (which is 125) was exceeded.");
			}

			// Encodes the PDU big-endian: function code, start address high and low, then count
			// high and low. For example, a startAddress of 300 becomes 0x01, 0x2C.
			PduFrame = new byte[] {
					functionCode, 
					(byte)(startAddress/256), 
					(byte)(startAddress%256),
                    (byte)(numberOfRegisters/256),
					(byte)(numberOfRegisters%256)
					};
		}
         #endregion constructors

         #region public methods
         
         public override IModbusResponse Parse(WriteThroughStream currNetwork)
         {
             IModbusResponse result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
             network = currNetwork;

             // Stays true only when the header or value read fails, on a timeout, or when an
             // exception is rethrown; in those cases the finally block rewinds the stream.
             bool reset = true;

             try
             {
                 buffer = new byte[253];
                 byte gotFunctionCode;
                 byte gotByte;
                 if (!GetHeader(out gotFunctionCode, out gotByte))
                     return result;

                 byte length;

                 switch (gotFunctionCode)
                 {
                     case functionCode: //read response
                         length = gotByte;
                         // The expected data byte count comes from the register count stored in
                         // PduFrame. For example, 10 registers give 20 bytes, so a reply claiming
                         // 22 bytes is treated as corrupted, as is any count larger than the space
                         // left in the 253-byte buffer.
                         int requestedBytes = ((PduFrame[3] * 256) + PduFrame[4]) * 2;
                         if (length > buffer.Length - readPosition || length > requestedBytes)
                         {
                             result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                             reset = false;

                             return result;
                         }
                         break;
                     // 0x84 is the function code with its high bit set. The byte after it is
                     // returned as the Modbus exception code, and the stream is not rewound.
                     case exceptionCode:
                         result = new ModbusResponse(gotFunctionCode, (ModbusExceptionEnum)gotByte);

                         reset = false;
                         return result;
                     default:
                         result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                         reset = false;

                         return result;
                 }

                 ushort[] values;
                 if (!GetValues(length, out values)) return result;

                 // Copies every byte read so far into the response PDU, which is returned
                 // alongside the decoded values.
                 byte[] resultBuffer = new byte[readPosition];
                 Array.Copy(buffer, resultBuffer, readPosition);

                 result = new ModbusResponseWithData<ushort[]>(CallStateEnum.Finished, (ModbusExceptionEnum)0, resultBuffer, values);

                 reset = false;

             }
             catch (TimeoutException)
             {
                 result = new ModbusResponse(CallStateEnum.Timeout, null);
             }
             catch (Exception ex)
             {
                 logger.Error("Exception in ReadHoldingRegistersRequest.Parse(): ", ex);
                 throw;
             }
             finally
             {
                 if (reset)
                 {
                     // The negative offset moves the stream back over all the bytes this call
                     // consumed, and then readPosition restarts at zero.
                     int position = -readPosition;
                     if (logger.IsDebugEnabled)
                     {
                         var sb = new StringBuilder();
                         sb.Append(" Parse: ReadPosition: ");
                         sb.Append(readPosition);
                         sb.Append(" Seek: ");
                         sb.Append(position);
                         logger.Debug(sb.ToString());
                     }
                     currNetwork.Seek(position, System.IO.SeekOrigin.Current);
                     readPosition = 0;
                 }
                 network = null;
             }

             return result;
         }
         #endregion
         #region private methods

         
         /// <summary>
         /// Reads exactly length bytes into buffer after readPosition, looping because one Read may
         /// return fewer bytes. A zero-byte read means the stream has closed, so the method returns
         /// false with null values.
         /// </summary>
         private bool GetValues(byte length, out ushort[] values)
         {
             int read;
             int left = length;

             int readValues = 0;

             try
             {
                 while (left > 0)
                 {
                     read = network.Read(buffer, readPosition + readValues, left);

                     if (read == 0)
                     {
                         if (logger.IsDebugEnabled)
                         {
                             logger.Debug("GetValues: stream closed.");
                         }

                         values = null;
                         return false;
                     }
                     readValues += read;
                     left -= read;
                 }
             }
             finally
             {
                 // Runs even on failure, so readPosition counts partial reads and the rewind in
                 // Parse covers them.
                 readPosition += readValues;
             }

             values = new ushort[length / 2];

             for (int i = 0; i < values.Length; i++)
             {
                 // Decodes byte pairs big-endian from offset 2, so 0x01, 0x2C becomes 300. An odd
                 // length leaves the last byte undecoded.
                 values[i] = (ushort)((buffer[2 + (i * 2)] * 256) + buffer[2 + (i * 2) + 1]);
             }

             return true;
         }

         #endregion

    }
}
