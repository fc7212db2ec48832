/*
 * Builds the byte frame for one Seabus request around a Modbus PDU and checks received frames by
 * CRC.
 */
namespace Siemens.Automation.PMC.Protocols.Seabus.Tcp
{
    using Siemens.Automation.PMC.Protocols.Modbus;
    using Siemens.Automation.PMC.Protocols.Modbus.Util;

    public class SeabusIpFrame
    {
        private readonly byte[] frame;
        public byte[] NetworkFrame => frame;

        public SeabusIpFrame(IModbusRequest request, byte transactionId)
        {
            // Frame layout: two command bytes, the transaction id, a length byte equal to PDU
            // length plus 2, the slave id, the PDU, then two CRC bytes. For a 5-byte PDU the frame
            // is 12 bytes, adu[3] is 7, and the CRC covers bytes 0 to 9 and is stored in bytes 10
            // and 11.
            int adulen = 7 + request.PduFrame.Length;
            byte[] adu = new byte[adulen];

            adu[0] = 0x14; // Seabus command 
            adu[1] = 0xF1; // command data

            adu[2] = transactionId;
            adu[3] = (byte)(request.PduFrame.Length + 2);
            adu[4] = request.SlaveId;
            System.Array.Copy(request.PduFrame, 0, adu, 5, request.PduFrame.Length);
            byte[] crc = CRC16.CalculateCrc(adu, 0, request.PduFrame.Length + 5); //+dataLength - include slave address
            adu[adu.Length - 2] = crc[0];
            adu[adu.Length - 1] = crc[1];
            frame = adu;
        }

        /// <summary>
        /// Expects the range to include its trailing CRC bytes, so the computed CRC comes out as
        /// zero when the frame is intact. An empty range is rejected before any CRC is computed.
        /// </summary>
        public static bool IsCrcCorrect(byte[] adu, int offset, int length)
        {
            if (length == 0)
            {
                return false;
            }
            byte[] crc = CRC16.CalculateCrc(adu, offset, length);
            return (crc[0] == 0 && crc[1] == 0);
        }
    }
}
