// ReSharper disable once CheckNamespace
namespace Siemens.Automation.PMC.Protocols.Profibus {
    /// <summary>
    /// Error state shared by the dispatcher and its requests: a broad error type, a communication
    /// sub-type, and a code text filled from S7Dos error codes.
    /// </summary>
    public class ProfibusError {
        public ProfibusErrorType ErrorType { get; set; }

        public ProfibusCommunicationErrorType CommunicationError { get; set; }

        public string ErrorCode { get; set; }

        /// <summary>
        /// Starts as no error of either kind, with an empty code.
        /// </summary>
        public ProfibusError() {
            ErrorType = ProfibusErrorType.NoError;
            CommunicationError = ProfibusCommunicationErrorType.NoError;
            ErrorCode = "";
        }
    }
}
