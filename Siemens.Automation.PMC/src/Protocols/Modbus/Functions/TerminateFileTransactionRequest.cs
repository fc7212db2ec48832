/*
 * Ends a file transaction with a four-byte request (function 0x6C, operation 0x05, transaction id)
 * and parses the reply. Parse reads a two-byte header and, for a normal reply, two more bytes,
 * which become the byte[] result of a ModbusResponseWithData. Exception replies and unknown
 * function bytes return a ModbusResponse carrying the header.
 */
using System;
using System.Linq;

namespace Siemens.Automation.PMC.Protocols.Modbus.Functions
{
    public class TerminateFileTransactionRequest : ModbusRequest
    {
        private const byte functionCode = 0x6C;
        private const byte exceptionCode = 0xEC;
        private const byte opCode = 0x05;

        public TerminateFileTransactionRequest(byte slaveId, int responseTimeout, ushort transactionID) : base(slaveId, responseTimeout)
        {
            // Reversed from host order, so on a little-endian host transaction id 0x0102 is sent
            // as 01 02.
            byte[] type = BitConverter.GetBytes(transactionID).Reverse().ToArray();

            PduFrame = new byte[] {functionCode, opCode, type[0], type[1]};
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
                // A closed stream here gives CorruptedDataReceived with no data, because no header
                // bytes are available to attach.
                if (!GetValues(2, out @byte)) return new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);

                byte[] value;
                switch (@byte[0])
                {
                    case functionCode:
                        // The normal reply carries exactly two further bytes; a short stream
                        // returns CorruptedDataReceived with the header attached.
                        if (!GetValues(2, out value)) return new ModbusResponse(CallStateEnum.CorruptedDataReceived, @byte);
                        break;
                    case exceptionCode:
                        return new ModbusResponse(CallStateEnum.ModbusException, (ModbusExceptionEnum)@byte[1], @byte);
                    default:
                        return new ModbusResponse(CallStateEnum.CorruptedDataReceived, @byte);
                }

                // Copied to avoid reference to internal array that might be reused.
                byte[] rawData = new byte[readPosition];
                System.Array.Copy(buffer, rawData, readPosition);

                // With readPosition starting at 0, rawData is 4 bytes: 2 header bytes + 2 value
                // bytes.
                response = new ModbusResponseWithData<byte[]>(CallStateEnum.Finished, ModbusExceptionEnum.None, rawData, value);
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
