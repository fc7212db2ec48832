/*
 * Holds a Modbus exception reply: the common frame fields plus the single exception code byte that
 * follows the function code.
 */
namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames
{
    public class ExceptionResponse : ModbusFrame
    {
        public byte ExceptionCode { get; private set; }

        public ExceptionResponse(byte slaveAddress, byte functionCode, byte[] crc, byte[] rawBytes,
            byte exceptionCode) : base(slaveAddress, functionCode, crc, rawBytes)
        {
            ExceptionCode = exceptionCode;
        }
    }
}
