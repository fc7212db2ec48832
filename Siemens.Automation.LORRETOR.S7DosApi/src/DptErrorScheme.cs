/*
 * Wraps three error bytes, reports whether they form one specific busy pattern, and renders them
 * as a fixed six-digit hex string.
 */
namespace Siemens.Automation.PMC.S7DosApi
{
    /// <summary>
    /// Represents the three Bytes of error information
    /// </summary>
    public struct DptErrorScheme
    {
        private readonly byte m_ErrorDecode;
        private readonly byte m_ErrorCode1;
        private readonly byte m_ErrorCode2;

        /// <summary>
        /// Determines whether device is busy or not
        /// </summary>
        public bool IsDeviceBusy
        {
            get
            {
                // This is true only when all three bytes match this exact triple; any other
                // combination, including all zeros, is false.
                return (m_ErrorDecode == 0x80) && (m_ErrorCode1 == 0xC2) && (m_ErrorCode2 == 0x00);
            }
        }

        public DptErrorScheme(byte errorDecode, byte errorCode1, byte errorCode2)
        {
            m_ErrorDecode = errorDecode;
            m_ErrorCode1 = errorCode1;
            m_ErrorCode2 = errorCode2;
        }

        public string ToErrorCodeString()
        {
            // Each byte always yields two uppercase digits, so bytes 0x80, 0xC2, 0x00 produce
            // "80C200" and the result is always six characters long.
            return m_ErrorDecode.ToString("X2") + m_ErrorCode1.ToString("X2") + m_ErrorCode2.ToString("X2");
        }
    }
}
