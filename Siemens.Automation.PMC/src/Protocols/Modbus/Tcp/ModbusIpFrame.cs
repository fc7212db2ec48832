/*
 * Builds the Modbus TCP frame by putting a 7-byte MBAP header in front of a request's PDU. The
 * header holds the transaction id, a protocol identifier left at zero, a length field and the
 * slave id. Two static helpers work on received frames: one removes the header, and the other
 * checks the function code for the exception bit.
 */
using System;

namespace Siemens.Automation.PMC.Protocols.Modbus.Tcp
{
    /// <summary>
    /// Summary description for ModbusIpFrame.
    /// </summary>
    public class ModbusIpFrame
    {
        private const int MBAPH_LENGTH = 7;
        private const int BYTE_HIGH_BIT = 0x80;

        IModbusRequest request;
        byte[] frame;

        /// <summary>
        /// Gets the frame bound for network transport.
        /// </summary>
        public byte[] NetworkFrame
        {
            get { return frame; }
        }

        /// <summary>
        /// Initializes a new instance of the ModbusIpFrame class.
        /// </summary>
        public ModbusIpFrame(IModbusRequest request, ushort transactionId)
        {
            this.request = request;

            byte[] netFrame = new byte[MBAPH_LENGTH + request.PduFrame.Length];

            ushort id = transactionId;
            // The transaction id is written big-endian, high byte first: 0x1234 gives the bytes
            // 0x12 and 0x34.
            netFrame[0] = (byte) (id/0x100);
            netFrame[0 + 1] = (byte) (id%0x100);

            // Protocol identifier (bytes 2 and 3) stays 0

            ushort length = (ushort) (request.PduFrame.Length + 1);
            // The length field counts the slave id byte plus the PDU. A 5-byte PDU gives a length
            // of 6, written as 0x00 and 0x06.
            netFrame[4] = (byte) (length/0x100);
            netFrame[4 + 1] = (byte) (length%0x100);

            netFrame[6] = request.SlaveId;

            Array.Copy(request.PduFrame, 0, netFrame, MBAPH_LENGTH, request.PduFrame.Length);

            frame = netFrame;
        }

        public static byte[] ExtractPdu(byte[] adu, int offset, int length)
        {
            // length is the number of frame bytes from offset onward. The header is skipped and
            // the rest is copied, so a 12-byte frame yields a 5-byte PDU.
            byte[] pdu = new byte[length - MBAPH_LENGTH];
            Array.Copy(adu, offset + MBAPH_LENGTH, pdu, 0, pdu.Length);
            return pdu;
        }

        public static bool IsException(byte[] responseFrame, int offset, int readBytes)
        {
            // The function code byte follows the header. If its high bit is set, as in 0x83 for
            // function 0x03, the reply is an exception response.
            int functionCode = responseFrame[offset + MBAPH_LENGTH] & BYTE_HIGH_BIT;

            return functionCode > 0;
        }
    }
}
