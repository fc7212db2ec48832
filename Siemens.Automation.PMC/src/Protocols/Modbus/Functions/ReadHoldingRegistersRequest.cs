using System;
using System.Text;
using System.IO;


namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
	/// <summary>
	/// Sets up the bytes of the PDUFrame to perform a ReadRegisters call on a device using ModbusTCP or Modbus+.
	/// </summary>
	public class ReadHoldingRegistersRequest : ModbusRequest
	{
		protected const Byte functionCode = 0x03;
		protected const Byte exceptionCode = functionCode + 0x80;
        /// <summary>
        /// 125 registers give 250 data bytes, the most a single byte count can describe with room
        /// left in the frame.
        /// </summary>
        const Int32 MaxNumberOfRegisters = 125;

		#region Ctors
		/// <summary>
		/// This constructor will initialize the network stream for the request.
		/// </summary>
		/// <param name="slaveId">
		///  In Modbus+ the address locator in packets that will be forwarded to a secondary ModbusTCP/IP to Modbus+ bridge.
		///  In ModbusTCP this value is ignored.
		/// </param>
		/// <param name="responseTimeout">The amount of time that the master will wait for a response from the slave.</param>
		/// <param name="startAddress">The address of the first register to be read.</param>
		/// <param name="numberOfRegisters">The total number of registers to be read.</param>
		public ReadHoldingRegistersRequest(byte slaveId, int responseTimeout, UInt16 startAddress, UInt16 numberOfRegisters)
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

			// Kept so Parse can reject a reply whose byte count is too small for the request.
			mNumberOfRegisters = numberOfRegisters;
		}


		#endregion

		#region interface methods

		public override IModbusResponse Parse(WriteThroughStream currNetwork)
		{
            // Delegates with this class's codes; the overload lets a caller parse a reply with
            // other function and exception codes using the same layout.
            return Parse(currNetwork, functionCode, exceptionCode);
		}

        public IModbusResponse Parse(WriteThroughStream currNetwork, byte expectedFunctionCode, byte expectedExceptionCode)
        {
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
                    if (functionCode == expectedFunctionCode)
                    {
                        // A reply shorter than two bytes per requested register is rejected and
                        // rewound; a longer one is accepted and all of it read, as far as it fits
                        // the buffer.
                        if (byteCount < NumberOfRegisters * 2 || byteCount > buffer.Length - 2)
                        {
                            result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                            return result;
                        }
                        ushort[] values;
                        if (GetValues(byteCount, out values))
                        {
                            Byte[] message = new Byte[readPosition];
                            Array.Copy(buffer, message, readPosition);
                            result = new ModbusResponseWithData<ushort[]>(CallStateEnum.Finished, default(ModbusExceptionEnum), message, values);
                            shouldSeekBackInStream = false;
                        }
                    }
                    else if (functionCode == expectedExceptionCode)
                    {
                        result = new ModbusResponse(expectedExceptionCode, (ModbusExceptionEnum)byteCount);
                        shouldSeekBackInStream = false;
                    }
                    else
                    {
                        result = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                    }
                }
            }

            catch (TimeoutException)
            {
                result = new ModbusResponse(CallStateEnum.Timeout, null); ;
            }
            catch (Exception e)
            {
                logger.Error("Exception in ReadHoldingRegistersRequest.Parse(): ", e);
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

        public override Int32 NumberOfRegisters => mNumberOfRegisters;
        #endregion

        #region Help functions

        /// <summary>
        /// get the values (2 bytes each) in the length and position from buffer
        /// </summary>
        /// <param name="length">byte size of the values, two bytes per register</param>
        /// <param name="values">the read values</param>
        protected bool GetValues(byte length, out ushort[] values)
        {
            int rest = length;
            int tempReadPosition = 0;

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

            // An odd byte count rounds up: 5 bytes give 3 values.
            values = new UInt16[length / 2 + length % 2];
            for (int j = 0; j < values.Length; j++)
            {
                //for inputs with address > 0 we need a shift
                int singleValuePos = readPosition - length + j * 2;
                // Each register is big-endian: bytes 0x01, 0x2C give 300.
                values[j] = (UInt16)(buffer[singleValuePos] * 256 + buffer[singleValuePos + 1]);
            }

            return true;
        }

        #endregion

        #region Member variables
        private Int32 mNumberOfRegisters;
        #endregion

    }//end class


}//end namespace
