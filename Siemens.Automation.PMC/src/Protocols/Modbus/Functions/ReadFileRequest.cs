/*
 * Requests one packet of a file transaction (function 0x6C, operation 0x02) and parses a reply of
 * variable length. Parse reads a two-byte header, then seven fixed bytes (transaction id, packet
 * id, payload size). It then reads as many payload bytes as the last of the seven gives. The
 * result is the seven fixed bytes followed by the payload, which the nested Result struct splits
 * again by offset.
 */
using System.Linq;
using BitConverter = System.BitConverter;
using TypeConverters = Siemens.Automation.PMC.Business.Properties.TypeConverters;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
    public class ReadFileRequest : ModbusRequest
    {
        private const byte functionCode = 0x6C;
        private const byte exceptionCode = 0xEC;
        private const byte opCode = 0x02;

        
        public ReadFileRequest(byte slaveId, int responseTimeout, ushort fileTransactionId, uint packetId) : base(slaveId, responseTimeout)
        {
            // BitConverter follows host byte order, so the reversal gives most-significant byte
            // first on little-endian hosts, e.g. packetId 0x00000102 becomes 00 00 01 02.
            byte[] idBytes = BitConverter.GetBytes(fileTransactionId).Reverse().ToArray();
            byte[] packetIdBytes = BitConverter.GetBytes(packetId).Reverse().ToArray();

            // Eight bytes: function code, operation code, two transaction id bytes and four packet
            // id bytes.
            PduFrame = new byte[] {functionCode, opCode, idBytes[0], idBytes[1], packetIdBytes[0], packetIdBytes[1], packetIdBytes[2], packetIdBytes[3]};
        }

        public override int NumberOfRegisters
        {
            get { return 0; }
        }

        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            @network = currNetwork;

            IModbusResponse response;

            try
            {
                buffer = new byte[253];

                byte[] @byte;
                if (!GetValues(2, out @byte)) return new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);

                byte[] data;
                switch (@byte[0])
                {
                    case functionCode:
                        // Fixed part of the reply: transaction id (2), packet id (4) and payload
                        // size (1).
                        if (!GetValues(7, out data)) return new ModbusResponse(CallStateEnum.CorruptedDataReceived, @byte);
                        break;
                    case exceptionCode:
                        // The second byte of an exception reply carries the exception code.
                        return new ModbusResponse(CallStateEnum.ModbusException, (ModbusExceptionEnum)@byte[1], @byte);
                    default:
                        return new ModbusResponse(CallStateEnum.CorruptedDataReceived, @byte);
                }

                // Rejects payloads that cannot fit in the buffer, e.g. readPosition 9 with size
                // 250 gives 259 > 253, while size 200 gives 209 and passes.
                if (readPosition + data[6] > buffer.Length) return new ModbusResponse(CallStateEnum.CorruptedDataReceived, @byte);

                byte[] payload;
                // A payload size of 0 skips the read loop and yields an empty array, so the parse
                // still succeeds.
                if (!GetValues(data[6], out payload)) return new ModbusResponse(CallStateEnum.CorruptedDataReceived, @byte);

                byte[] rawData = new byte[readPosition];
                System.Array.Copy(buffer, rawData, readPosition);

                // The result array is 7 + payload size bytes long; rawData also includes the two
                // header bytes.
                response = new ModbusResponseWithData<byte[]>(CallStateEnum.Finished, ModbusExceptionEnum.None, rawData, data.Concat(payload).ToArray());
            }
            catch (System.TimeoutException)
            {
                response = new ModbusResponse(CallStateEnum.Timeout, null);
            }
            catch (System.Exception ex)
            {
                logger.Error("Exception in InitWriteFileRequest.Parse(): ", ex);
                throw;
            }

            return response;
        }

        internal struct Result
        {
            private readonly byte[] m_Data;
            private readonly byte[] m_Payload;

            public ushort TransactionId
            {
                get {return new TypeConverters.TransportValueConverter.Union{B1 = m_Data[0], B0 = m_Data[1]}.UShort;}
            }

            public uint PacketId
            {
                get {return new TypeConverters.TransportValueConverter.Union{B3=m_Data[2], B2=m_Data[3], B1=m_Data[4], B0 = m_Data[5]}.UInt;}
            }

            public byte PayloadSize {get { return m_Data[6];}}
            public byte[] Payload {get { return m_Payload; }}

            public Result(byte[] data)
            {
                m_Data = data;
                // Skips the seven fixed bytes, so Payload has the length given by PayloadSize when
                // the array came from Parse.
                m_Payload = m_Data.Skip(7).ToArray();
            }

            public Result(IModbusResponse response) : this(((IModbusResponseWithData<byte[]>) response).Result) { }
        }

    }
}
