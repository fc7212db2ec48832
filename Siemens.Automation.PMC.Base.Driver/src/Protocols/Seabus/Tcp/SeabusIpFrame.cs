/*
 * Builds the outgoing frame for one request and checks received frames by CRC. A frame is four
 * header bytes, the slave id, the PDU and two CRC bytes. Header byte 2 carries the transaction id,
 * the same position where the dispatcher reads the id of a reply.
 */
namespace Siemens.Automation.PMC.Base.Driver.Protocols.Seabus.Tcp
{
    using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
    using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Util;

    public class SeabusIpFrame
    {
        private IModbusRequest request;
        private byte[] frame;

        public byte[] NetworkFrame
        {
            get { return frame; }
        }

         public SeabusIpFrame(IModbusRequest request, byte transactionId)
        {
            this.request = request;

            byte[] internalFrame = new byte[request.PduFrame.Length + 7];

            //Header
            internalFrame[0] = 0x14;
            internalFrame[1] = 0xf1;
            internalFrame[2] = transactionId;
            // Cast to byte: PDU length plus 2, so a 5-byte PDU gives 7, and lengths above 253
            // wrap.
            internalFrame[3] = (byte)(request.PduFrame.Length + 2);

            //SlaveId
            internalFrame[4] = request.SlaveId;

            //PDU
            System.Array.Copy(request.PduFrame, 0, internalFrame, 5, request.PduFrame.Length);

            // calculating crc
            byte[] crc = CRC16.CalculateCrc(internalFrame, 0, (request.PduFrame.Length + 5));
            // The CRC covers everything before it: a 5-byte PDU makes a 12-byte frame with the CRC
            // over bytes 0..9, stored at 10 and 11.
            internalFrame[internalFrame.Length-2] = crc[0];
            internalFrame[internalFrame.Length-1] = crc[1];
            
            this.frame = internalFrame;
        }
         public static bool IsCrcCorrect(byte[] adu, int offset, int length)
         {
             if (length == 0) return false;
             byte[] crc = CRC16.CalculateCrc(adu, offset, length);
             // Computed over a whole frame including its two CRC bytes, the frame passes only when
             // both result bytes are zero; an empty range never passes.
             return crc[0] == 0 && crc[1] == 0;
         }

    }
}
