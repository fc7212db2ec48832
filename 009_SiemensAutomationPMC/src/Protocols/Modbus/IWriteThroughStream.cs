namespace Siemens.Automation.PMC.Protocols.Modbus
{
    public interface IWriteThroughStream
    {
        int Read(byte[] buffer, int offset, int count);
    }
}
