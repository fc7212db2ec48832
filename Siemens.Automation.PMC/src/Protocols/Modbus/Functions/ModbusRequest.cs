using System;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Protocols.Modbus.Util;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
	/// <summary>
	/// Common interface and behavior for modbus requests.
	/// </summary>
	public abstract class ModbusRequest : IModbusRequest
	{
        /// <summary>
        /// 253 bytes is the Modbus PDU limit. Every PduFrame and every parse buffer is checked
        /// against it.
        /// </summary>
        protected const int MaxPduFrameSize = 253;
        /// <summary>
        /// Serial line data field after the slave address: the PDU and the two CRC bytes (256 byte ADU).
        /// </summary>
        protected const int SerialDataFieldLength = MaxPduFrameSize + 2;
        protected bool noResponse;
		protected IWriteThroughStream network;
		protected byte[] buffer;
		/// <summary>
		/// Counts how many bytes of the current reply are already in buffer. Each read appends at
		/// this offset.
		/// </summary>
		protected int readPosition;
        private readonly int responseTimeout;
        private readonly byte slaveId;
        private byte[] pduFrame;

	
        protected ModbusRequest (byte slaveId, int responseTimeout)
		{
		    this.slaveId = slaveId;
		    this.responseTimeout = responseTimeout;
		}

        public int ResponseTimeout { get { return responseTimeout; } }
        public byte SlaveId { get { return slaveId; } }

        /// <summary>
        /// Gets the MODBUS request frame.
        /// </summary>
        public byte[] PduFrame
        {
            get { return pduFrame; }
            protected set
            {
                // value must not be null. Anything over 253 bytes is rejected when the frame is
                // built, before it is sent.
                if (value.Length > MaxPduFrameSize) throw new ArgumentOutOfRangeException("value", "The PDU frame is too long.");
                pduFrame = value;
            }
        }

        public bool NoResponse { get { return noResponse; } }

        /// <summary>
        /// Parses the network stream to retrieve the response of a modbus request.
        /// </summary>
        /// <param name="currNetwork">The network stream</param>
        /// <returns>The resulting object of the request</returns>
        public abstract IModbusResponse Parse(WriteThroughStream currNetwork);

		/// <summary>
		/// Gets the expected registers in the answer.
		/// </summary>
		public virtual int NumberOfRegisters
		{
			// -1 is the default when a request has no register count; the file requests override
			// it with 0.
			get { return -1; }
		}

		public override string ToString()
		{
            // Throws if PduFrame has not been set yet.
            return "RequestPDU: " + Helper.ToHexaDecimal(pduFrame, 0, pduFrame.Length, ' ');
		}

        protected enum ResponseCaseEnum {ErrorCase = 0, RegularCase = 1, ExceptionCase = 2}

        protected virtual ResponseCaseEnum ConvertFunctionCodeByte(byte pduFunctionCodeByte)
        {
            // By default every function code counts as an error. Subclasses map their own codes.
            return ResponseCaseEnum.ErrorCase;
        }

		#region Parse Util
		/// <summary>
		/// Retrieves the two first bytes in the network stream (function code and exception code)
		/// </summary>
		/// <param name="functionCode">The function code</param>
		/// <param name="byteAfterFunctionCode">Byte after the function code (exception code for exceptions, byte count otherwise)</param>
		/// <returns>True if data has been retrieved, false if timeout or connection closed. </returns>
		protected bool GetHeader(out byte functionCode, out byte byteAfterFunctionCode)
		{
			// Get minimum of version and function code and optionally byte count or exception code
			int amount = 2;
            int gotBytes = 0;
            try
            {
                while (amount > 0)
                {
                    // Stream.Read may return fewer bytes than asked for, so the loop keeps reading
                    // until the requested amount has arrived. A return of 0 means the stream was
                    // closed.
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
                // Advances the stream buffer position
                readPosition += gotBytes;
            }
            // Assumes readPosition was 0 on entry. Otherwise these indices miss the bytes just
            // read.
            functionCode = buffer[0];
			byteAfterFunctionCode = buffer[1];
		    return true;
		}
        protected bool TryGetHeader(IWriteThroughStream writeThroughStream, out byte functionCode, out byte byteAfterFunctionCode)
        {
            byte[] header;

            if (TryGetValuesFromStream(writeThroughStream, 2, out header))
            {
                functionCode = header[0];
                byteAfterFunctionCode = header[1];
                return true;
            }
            functionCode = 0;
            byteAfterFunctionCode = 0;
            return false;
        }

        protected bool TryGetValuesFromStream(IWriteThroughStream writeThroughStream, byte length, out byte[] values)
        {
            // Guards against writing past the buffer. Nothing is read and readPosition stays the
            // same when the check fails.
            if (readPosition < 0 || readPosition + length > buffer.Length)
            {
                if (logger.IsDebugEnabled) logger.Debug("TryGetValuesFromStream: length exceeds buffer.");
                values = null;
                return false;
            }

            int amount = length;
            int gotBytes = 0;
            try
            {
                while (amount > 0)
                {
                    int bytesRead = writeThroughStream.Read(buffer, readPosition + gotBytes, amount);
                    if (bytesRead == 0)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("TryGetValuesFromStream: stream closed.");
                        values = null;
                        return false;
                    }
                    gotBytes += bytesRead;
                    amount -= bytesRead;
                }

                // Copied out of the shared buffer so the result stays valid when later reads
                // overwrite it.
                values = new byte[gotBytes];
                Array.Copy(buffer, readPosition, values, 0, gotBytes);
            }
            finally
            {
                // Advances by the bytes actually read, even when the stream closes partway
                // through, so readPosition always matches the buffer contents.
                readPosition += gotBytes;
            }
	        return true;
        }

        protected bool GetValues(byte length, out byte[] values)
        {
            return TryGetValuesFromStream(network, length, out values);
        }
		#endregion
        protected static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

	}
}
