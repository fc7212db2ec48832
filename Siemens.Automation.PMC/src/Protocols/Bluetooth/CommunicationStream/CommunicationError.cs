/*
 * Error value for communication, with an optional chained inner error and a shared NoError
 * sentinel.
 */
namespace Siemens.Automation.PMC.Protocols.Bluetooth.CommunicationStream
{
    public class CommunicationError
    {
        public bool HasOccured { get; }
        public string Message { get; }
        public CommunicationError InnerError { get; }

        public CommunicationError(string message = "", CommunicationError innerError = null)
        {
            Message = message;
            // A null inner error becomes NoError; every instance built through this constructor
            // reports HasOccured as true.
            InnerError = innerError ?? NoError;
            HasOccured = true;
        }

        private CommunicationError(bool hasOccured)
        {
            Message = string.Empty;
            // The sentinel is its own inner error, so following InnerError never reaches null.
            InnerError = this;
            HasOccured = hasOccured;
        }

        public static CommunicationError NoError { get; } = new CommunicationError(false);
    }
}
