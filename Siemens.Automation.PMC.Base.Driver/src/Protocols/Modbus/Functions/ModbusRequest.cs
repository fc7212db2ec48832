using System;
using System.IO;
using System.Reflection;
using log4net;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions
{
	/// <summary>
	/// Common interface and behavior for modbus requests.
	/// </summary>
	public abstract class ModbusRequest : IModbusRequest
	{
        protected static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected bool noResponse;
		protected WriteThroughStream network;
		protected byte[] buffer;
		protected int readPosition;
        private readonly int responseTimeout;
        private readonly byte slaveId;
        private byte[] pduFrame;

        protected ModbusRequest(byte slaveId, int responseTimeout)
		{
		    this.slaveId = slaveId;
		    this.responseTimeout = responseTimeout;
		}

        public int ResponseTimeout { get { return responseTimeout; } }
        public byte SlaveId { get { return slaveId; } }

        public byte[] PduFrame
        {
            get { return pduFrame; }
            protected set { pduFrame = value; }
        }

        public bool NoResponse { get { return noResponse; } }

        /// <summary>
        /// Reads function code and byte count, then the counted bytes; the whole PDU is the result.
        /// An exception reply (function code with the high bit set) gives a ModbusException response.
        /// </summary>
        public virtual IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            IModbusResponse response = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
            network = currNetwork;
            bool goReset = true;
            try
            {
                buffer = new byte[253];
                byte functionCode, byteCountOrException;
                if (GetHeader(out functionCode, out byteCountOrException))
                {
                    goReset = false;
                    if (functionCode == pduFrame[0])
                    {
                        int amount = byteCountOrException;
                        while (amount > 0)
                        {
                            int bytesRead = network.Read(buffer, readPosition, amount);
                            if (bytesRead == 0) break;
                            readPosition += bytesRead;
                            amount -= bytesRead;
                        }
                        byte[] pdu = new byte[readPosition];
                        Array.Copy(buffer, pdu, readPosition);
                        response = new ModbusResponse(amount == 0 ? CallStateEnum.Finished : CallStateEnum.CorruptedDataReceived, pdu);
                    }
                    else if (functionCode == (pduFrame[0] | 0x80))
                    {
                        response = new ModbusResponse(functionCode, (ModbusExceptionEnum)byteCountOrException);
                    }
                }
            }
            catch (TimeoutException)
            {
                response = new ModbusResponse(CallStateEnum.Timeout, null);
            }
            finally
            {
                if (goReset)
                {
                    network.Seek(-readPosition, SeekOrigin.Current);
                    readPosition = 0;
                }
                network = null;
            }
            return response;
        }

		public override string ToString()
		{
            return "RequestPDU: " + Util.Helper.ToHexaDecimal(pduFrame, 0, pduFrame.Length, ' ');
		}

		/// <summary>
		/// Retrieves the two first bytes in the network stream (function code and exception code or byte count).
		/// </summary>
		/// <returns>True if data has been retrieved, false if the stream was closed.</returns>
		protected bool GetHeader(out byte functionCode, out byte byteAfterFunctionCode)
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
                        if (logger.IsDebugEnabled) logger.Debug("GetHeader: stream closed.");
                        functionCode = 0;
                        byteAfterFunctionCode = 0;
                        return false;
                    }
                    gotBytes += bytesRead;
                    amount -= bytesRead;
                }
            }
            finally
            {
                readPosition += gotBytes;
            }
            functionCode = buffer[0];
			byteAfterFunctionCode = buffer[1];
		    return true;
		}
	}
}
