using System.IO;

namespace Siemens.Automation.PMC.Protocols.Modbus
{
    public interface IWriteThroughStream
    {
        int Read(byte[] buffer, int offset, int count);

        long Seek(long offset, SeekOrigin origin);
    }
}
