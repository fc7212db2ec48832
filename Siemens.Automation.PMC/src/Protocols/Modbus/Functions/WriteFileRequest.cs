/*
 * Sends one packet of file data (function 0x6C, operation 0x04) with its transaction id, packet id
 * and data length, and parses the reply. Parse reads a two-byte header and six more bytes for a
 * normal reply, returning those six bytes as the byte[] result. Exception replies and unknown
 * function bytes return a ModbusResponse carrying the header.
 */
using System.Linq;
using BitConverter = System.BitConverter;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
    public class WriteFileRequest : ModbusRequest
    {
        private const byte functionCode = 0x6C;
        private const byte exceptionCode = 0xEC;
        private const byte opCode = 0x04;

        public WriteFileRequest(byte slaveId, int responseTimeout, ushort fileTransactionId, uint packetId, byte[] data) : base(slaveId, responseTimeout)
        {
            byte[] idBytes = BitConverter.GetBytes(fileTransactionId).Reverse().ToArray();
            byte[] packetIdBytes = BitConverter.GetBytes(packetId).Reverse().ToArray();

            // Nine header bytes, the last holding the data length as one byte.
            byte[] header = new byte[] {functionCode, opCode, idBytes[0], idBytes[1], packetIdBytes[0], packetIdBytes[1], packetIdBytes[2], packetIdBytes[3], (byte) data.Length};

            byte[] pdu = new byte[header.Length + data.Length];
            header.CopyTo(pdu,0);

            data.CopyTo(pdu, header.Length);

            // The PduFrame setter rejects frames over 253 bytes, so data can be at most 244 bytes:
            // 9 + 244 = 253, while 245 bytes throws ArgumentOutOfRangeException.
            PduFrame = pdu;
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
                // Set array with enough space for data.
                buffer = new byte[253];

                byte[] @byte;
                if (!GetValues(2, out @byte)) return new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);

                byte[] data;
                switch (@byte[0])
                {
                    case functionCode:
                        // The normal reply carries exactly six bytes after the header; a closed
                        // stream returns CorruptedDataReceived with the header attached.
                        if (!GetValues(6, out data)) return new ModbusResponse(CallStateEnum.CorruptedDataReceived, @byte);
                        break;
                    case exceptionCode:
                        // The second byte of an exception reply carries the exception code.
                        return new ModbusResponse(CallStateEnum.ModbusException, (ModbusExceptionEnum)@byte[1], @byte);
                    default:
                        return new ModbusResponse(CallStateEnum.CorruptedDataReceived, @byte);
                }

                // Copied to avoid reference to internal array that might be reused.
                byte[] rawData = new byte[readPosition];
                System.Array.Copy(buffer, rawData, readPosition);

                // With readPosition starting at 0, rawData is 8 bytes (2 header + 6 data) and the
                // result is the 6 data bytes alone.
                response = new ModbusResponseWithData<byte[]>(CallStateEnum.Finished, ModbusExceptionEnum.None, rawData, data);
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
    }
}
