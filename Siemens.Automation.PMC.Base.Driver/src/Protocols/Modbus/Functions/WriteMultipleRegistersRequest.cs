using System;
using System.IO;
using System.Text;
using log4net;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions
{
    public class WriteMultipleRegistersRequest : ModbusRequest
	{
		private const byte functionCode = 0x10;
		private const byte exceptionCode = functionCode | 0x80;
		// see also Modbus specification
		private const int MaxNumberOfRegisterToWrite = 0x7B;

		/// <summary>
		/// A responseTimeout of 0 marks the request as one-way, so no reply is parsed.
		/// </summary>
		public WriteMultipleRegistersRequest(byte slaveId, int responseTimeout, ushort startAddress, ushort[] values)
			: base(slaveId, responseTimeout)
		{
			if (values.Length > MaxNumberOfRegisterToWrite)
			{
				throw new ArgumentOutOfRangeException("values", "The maximum number of registers to be written (which is " + MaxNumberOfRegisterToWrite + ") was exceeded.");
			}
			noResponse = responseTimeout == 0;

			// Layout: function code, start address (2 bytes), register count (2 bytes), byte
			// count, then 2 bytes per value. Example: 3 values give 12 bytes.
			byte[] node = new byte[6 + 2 * values.Length];

			// set function code
			node[0] = functionCode;

			// write start address one by one, setting MSB and LSB
			node[1] = (byte)(startAddress / 256);
			node[2] = (byte)(startAddress % 256);

			// write number of registers to write, setting MSB and LSB
			node[3] = (byte)(values.Length / 256); // write the upper byte of byteNoOfRegistersToWrite to the MSB slot
			node[4] = (byte)(values.Length % 256); // write the lower byte of byteNoOfRegistersToWrite to the LSB slot

			node[5] = (byte)(2 * values.Length); // number of write bytes

			int pos = 6; // point to the position in the target array where we have to start writing the first byte
			foreach (ushort value in values)
			{
                // Each value is written big-endian. Example: 0x1234 gives 0x12 then 0x34.
                node[pos] = (byte)(value / 256);
                pos++;
                node[pos] = (byte)(value % 256);
                pos++;
			}

            PduFrame = node;
		}

        /// <summary>
		/// the response to the request. Message to the memory address can be assumed.
		/// </summary>
        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            IModbusResponse result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
            network = currNetwork;

            bool abortRead = true;

            try
            {
                // 253 bytes is the largest Modbus PDU.
                buffer = new byte[253];

                byte functionCode, exceptionCode;
                if (!GetHeader(out functionCode, out exceptionCode))
                {
                    return result;
                }

                switch (functionCode)
                {
                    case WriteMultipleRegistersRequest.functionCode:
                        break; //just run past

                    case WriteMultipleRegistersRequest.exceptionCode:
                        result = new ModbusResponse(WriteMultipleRegistersRequest.exceptionCode, (ModbusExceptionEnum)exceptionCode);
                        abortRead = false;
                        return result;
                    default:
                        //unknown functioncode, corrupted response
                        result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                        abortRead = false;
                        return result;
                }

                //check AddressAndRegisters
                if (!CheckAddressRegisters()) return result;

                byte[] response = new byte[readPosition];
                Array.Copy(buffer, response, readPosition);

                result = new ModbusResponse(CallStateEnum.Finished, response);
                abortRead = false;
            }
            catch (TimeoutException)
            {
                result = new ModbusResponse(CallStateEnum.Timeout, null);
            }
            catch (Exception e)
            {
				ModbusRequest.logger.Error("Exception in WriteMultipleRegistersRequest.Parse(): ", e);
                throw;
            }
            finally
            {
                // Any failed read seeks back by readPosition, so the bytes are left in the stream
                // for another parser.
                if (abortRead)
                {
                    int seek = -readPosition;

					if (ModbusRequest.logger.IsDebugEnabled)
					{
						StringBuilder b = new StringBuilder();
						b.Append(" Parse: ReadPosition: ");
						b.Append(readPosition);
						b.Append(" Seek: ");
						b.Append(seek);
						ModbusRequest.logger.Debug(b.ToString());
					}            
                    network.Seek(seek, SeekOrigin.Current);
					//flush
					readPosition = 0;
                }

				//free memory
                network = null;
            }

            return result;
        }

        /// <summary>
        /// Reads 3 more bytes and compares bytes 1 to 4 (address and count) with the request frame.
        /// </summary>
        private bool CheckAddressRegisters()
        {
			int remainingLength = 3;
			int readBytesPerOperation = 0;
			try
			{
			while (remainingLength > 0)
			{
				// Loops because one Read can return fewer bytes than asked for; 0 means the stream
				// is closed.
				int readResult = network.Read(buffer, readPosition + readBytesPerOperation, remainingLength);

				if (readResult == 0)
				{
					if (ModbusRequest.logger.IsDebugEnabled)
					{
						ModbusRequest.logger.Debug("CheckAddressRegisters: stream closed.");
					}
					return false;
				}

				readBytesPerOperation += readResult;
				remainingLength -= readResult;
			}
			}
			finally
			{
				// Counts the bytes read even on failure, so the caller's rewind stays accurate.
				readPosition += readBytesPerOperation;
			}

            for (int i = 1; i < 5; i++)
            {
                if (PduFrame[i] != buffer[i]) return false;                    
            }

            return true;
        }
    }
}
