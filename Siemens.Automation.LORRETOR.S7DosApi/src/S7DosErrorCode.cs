using System.Globalization;

namespace Siemens.Automation.PMC.S7DosApi
{
    /// <summary>
    /// Represents an S7 Error scheme
    /// </summary>
    public struct S7DosErrorCode
    {
        private readonly uint m_ErrorCode;

        /// <summary>
        /// Determines whether the error code indicates a Basic DP errror or not
        /// </summary>
        public bool IsDptErrorCode
        {
            get
            {
                // Only this single code counts. Other codes in the same range return false.
                return m_ErrorCode == 0xFFDF4430u; //is DPT error
            }
        }
        public S7DosErrorCode(uint errorCode)
        {
            m_ErrorCode = errorCode;
        }

        public string ToErrorCodeString()
        {
            // There is no zero padding, so 0x1F gives "0x1F" and 0xFFDF4430 gives "0xFFDF4430".
            return string.Format("0x{0}", m_ErrorCode.ToString("X", CultureInfo.InvariantCulture));
        }
    }
}
