using System;

namespace Siemens.Automation.PMC.S7DosApi
{
    /// <summary>
    /// Represents an error that occurs during communication with S7Dos
    /// </summary>
    public class S7DosException : Exception
    {
        private readonly S7DosErrorCode m_S7DosErrorCode;
        private readonly DptErrorScheme m_DPTErrors;

        /// <summary>
        /// Provides access to the S7Dos errorcode
        /// </summary>
        public S7DosErrorCode S7DosErrorCode
        {
            get { return m_S7DosErrorCode; }
        }

        /// <summary>
        /// Provides access to the DP Errorcodes
        /// </summary>
        public DptErrorScheme DPTErrorCodes
        {
            get { return m_DPTErrors; }
        }

        /// <summary>
        /// Initializes a new instance of the S7DOSException with a specified error message and a reference to the inner exception that was thrown.
        /// </summary>
        /// <param name="s7DosErrorCode"></param>
        /// <param name="errorDecode"></param>
        /// <param name="errorCode1"></param>
        /// <param name="errorCode2"></param>
        /// <param name="innerException"></param>
        public S7DosException(uint s7DosErrorCode, byte errorDecode, byte errorCode1, byte errorCode2, Exception innerException) : base("",innerException)
        {
            // Callers that have no DP detail pass zeros, so DPTErrorCodes is then (0, 0, 0) and
            // IsDeviceBusy is false.
            m_DPTErrors = new DptErrorScheme(errorDecode, errorCode1, errorCode2);
            m_S7DosErrorCode = new S7DosErrorCode(s7DosErrorCode);
        }
    }
}
