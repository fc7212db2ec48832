/*
 * Builds a six-byte request (function 0x6C, operation 0x01, file type, file identifier) and parses
 * its reply. Parse reads a two-byte header, then ten data bytes for a normal reply. It returns
 * those ten bytes as the result of a ModbusResponseWithData<byte[]>, together with a copy of all
 * bytes read. The nested Result struct decodes that ten-byte array into file type, file id, file
 * size and transaction id.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;
using BitConverter = System.BitConverter;
using TypeConverters = Siemens.Automation.PMC.Business.Properties.TypeConverters;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
    public class InitReadFileRequest : ModbusRequest
    {
        private const byte functionCode = 0x6C;
        private const byte exceptionCode = 0xEC;
        private const byte opCode = 0x01;
        /// <summary>
        /// Zero, so both bytes are 0 whatever byte order BitConverter uses on this host.
        /// </summary>
        private const ushort fileType = 0x0000;

        public InitReadFileRequest(byte slaveId, int responseTimeout, SystemFileFileId fileIdentifier) : base(slaveId, responseTimeout)
        {
            var fileTypeBytes = BitConverter.GetBytes(fileType);
            // Only the first two bytes of the converted identifier go into the frame.
            var fileIdentifierBytes = fileIdentifier.ToByteArray();
            PduFrame = new byte[] { functionCode, opCode, fileTypeBytes[0], fileTypeBytes[1], fileIdentifierBytes[0], fileIdentifierBytes[1] };
        }

        /// <summary>
        /// Overrides the base value of -1; this reply carries no register count.
        /// </summary>
        public override int NumberOfRegisters
        {
            get { return 0; }
        }

        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
			// Unlike the diagnostics parser, this method never clears the field and never seeks
			// back on failure.
			@network = currNetwork;

            IModbusResponse response;

            try
            {
                // Set array with enough space for data.
                buffer = new byte[253];

                byte[] header;
                // GetValues goes through TryGetValuesFromStream, which returns false on a closed
                // stream or when the read would run past the 253-byte buffer.
                if (!GetValues(2, out header)) return new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);

                byte[] responseValue;
                switch (header[0])
                {
                    case functionCode:
                        // fileType, fileId, packageSize, transactionId
                        if (!GetValues(10, out responseValue)) return new ModbusResponse(CallStateEnum.CorruptedDataReceived, header);
                        break;
                    case exceptionCode:
                        // The exception code is the second header byte, and the header itself is
                        // kept as the response data.
                        return new ModbusResponse(CallStateEnum.ModbusException, (ModbusExceptionEnum) header[1], header);
                    default:
                        return new ModbusResponse(CallStateEnum.CorruptedDataReceived, header);
                }

                // Copied to avoid reference to internal array that might be reused.
                byte[] rawData = new byte[readPosition];
                // With readPosition starting at 0, this is 2 header bytes + 10 data bytes = 12
                // bytes.
                System.Array.Copy(buffer, rawData, readPosition);

                response = new ModbusResponseWithData<byte[]>(CallStateEnum.Finished, ModbusExceptionEnum.None, rawData, responseValue);
            }
            catch (System.TimeoutException)
            {
                // Only timeouts become a response; other exceptions are logged and rethrown.
                response = new ModbusResponse(CallStateEnum.Timeout, null);
            }
            catch (System.Exception ex)
            {
                logger.Error("Exception in InitWriteFileRequest.Parse(): ", ex);
                throw;
            }

            return response;
        }

        /// <summary>
        /// Decodes the ten-byte result array by fixed offsets; a shorter array makes the getters
        /// throw IndexOutOfRangeException.
        /// </summary>
        internal struct Result
        {
            private readonly byte[] m_Data;

            public Result(byte[] data)
            {
                m_Data = data;
            }

            /// <summary>
            /// The explicit cast throws InvalidCastException if the response is not an
            /// IModbusResponseWithData&lt;byte[]&gt;, such as an exception or timeout
            /// ModbusResponse.
            /// </summary>
            public Result(IModbusResponse response) : this(((IModbusResponseWithData<byte[]>) response).Result) { }
            
            public ushort FileType 
            {
                get
                {
                    // The earlier byte goes into B1 and the later one into B0, so bytes 0x00, 0x05
                    // combine into the UShort of the union.
                    return new TypeConverters.TransportValueConverter.Union { B1 = m_Data[0], B0 = m_Data[1] }.UShort;
                }
            }

            public ushort FileId
            {
                get
                {
                    return new TypeConverters.TransportValueConverter.Union { B1 = m_Data[2], B0 = m_Data[3] }.UShort;
                }
            }

            public uint FileSize
            {
                get
                {
                    return new TypeConverters.TransportValueConverter.Union { B3 = m_Data[4], B2 = m_Data[5], B1 = m_Data[6], B0 = m_Data[7] }.UInt;
                }
            }

            public ushort TransactionId
            {
                get
                {
                    return new TypeConverters.TransportValueConverter.Union { B1 = m_Data[8], B0 = m_Data[9] }.UShort;
                }
            }
        }
    }
}
