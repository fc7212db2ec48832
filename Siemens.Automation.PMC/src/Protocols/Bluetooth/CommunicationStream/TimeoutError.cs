using Siemens.Automation.PMC.Protocols.Bluetooth.CommunicationStream;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.CommunicationStream
{
    /// <summary>
    /// Timeout Error.
    /// </summary>
    public class TimeoutError : CommunicationError
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TimeoutError(string message = "", CommunicationError innerError = null)
            : base(message, innerError) { }
    }
}
