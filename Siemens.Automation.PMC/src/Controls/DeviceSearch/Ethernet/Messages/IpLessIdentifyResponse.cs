/*
 * Parses an identify reply, treating it as successful when byte 8 equals 65; replies of 8 bytes or
 * fewer read as unsuccessful.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages
{
    public class IpLessIdentifyResponse : IpLessMessage
    {
        private readonly byte[] m_Bytes;

        public bool PingResponseWasSuccessful { get; private set; }

        public IpLessIdentifyResponse(byte[] bytes) : base(bytes)
        {
            PingResponseWasSuccessful = bytes.Length > 8 && bytes[8] == 65;
            m_Bytes = bytes;
        }

        public override byte[] GetBinary()
        {
            return m_Bytes;
        }
    }
}
