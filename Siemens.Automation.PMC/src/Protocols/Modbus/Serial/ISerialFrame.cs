namespace Siemens.Automation.PMC.Protocols.Modbus.Serial
{
    /// <summary>
    /// A request as framed on the serial line (address, PDU and check sum).
    /// </summary>
    public interface ISerialFrame
    {
        byte[] NetworkFrame { get; }
    }
}
