using System;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Tcp
{
    /// <summary>
    /// A Modbus/TCP ADU: MBAP header (transaction id, protocol id 0, length, unit id) followed by the PDU.
    /// </summary>
    public class ModbusIpFrame
    {
        private const int MBAPH_LENGTH = 7;

        byte[] frame;

        public byte[] NetworkFrame
        {
            get { return frame; }
        }

        public ModbusIpFrame(IModbusRequest request, ushort transactionId)
        {
            byte[] netFrame = new byte[MBAPH_LENGTH + request.PduFrame.Length];
            netFrame[0] = (byte)(transactionId / 0x100);
            netFrame[1] = (byte)(transactionId % 0x100);
            ushort length = (ushort)(request.PduFrame.Length + 1);
            netFrame[4] = (byte)(length / 0x100);
            netFrame[5] = (byte)(length % 0x100);
            netFrame[6] = request.SlaveId;
            Array.Copy(request.PduFrame, 0, netFrame, MBAPH_LENGTH, request.PduFrame.Length);
            frame = netFrame;
        }
    }
}
