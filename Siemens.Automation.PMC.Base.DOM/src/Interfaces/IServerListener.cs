using System;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    /// <summary>
    /// A callback interface for the server that is used to notify the server about warnings, errors or critical warnings
    /// that happend on a lower level process level (client side) and that have (probably also) to be dealt with on
    /// server side.
    /// Dispatched exceptions will only probably does not cause to stop the client. The notifications for the client and
    /// the server will be sent in different ways.
    /// </summary>
    public interface IServerListener
    {
        /// <summary>
        /// Three severities, each passed as the exception itself.
        /// </summary>
        void NotifyAboutCriticalProblems(Exception thrownException);
        void NotifyAboutWarnings(Exception thrownException);
        void NotifyAboutDispatches(Exception thrownException);
    }
}
