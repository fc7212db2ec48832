/*
 * Parses a configure reply: the change succeeded when byte 8 equals 65, and byte 9 is the error
 * code the controller reports on failure. Replies too short for these bytes read as failed with
 * code 0.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages
{
    internal class IpLessConfigureResponse : IpLessMessage
    {
        private readonly byte[] m_Bytes;

        public bool AddressChangeWasSuccessful { get; private set; }

        public byte ErrorCode { get; private set; }

        public IpLessConfigureResponse(byte[] bytes) : base(bytes)
        {
            AddressChangeWasSuccessful = bytes.Length > 8 && bytes[8] == 65;
            m_Bytes = bytes;
            ErrorCode = bytes.Length > 9 ? bytes[9] : (byte)0;
        }

        public override byte[] GetBinary()
        {
            return m_Bytes;
        }
    }
}
