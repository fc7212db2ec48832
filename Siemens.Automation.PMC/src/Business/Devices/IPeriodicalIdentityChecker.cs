using System;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Implemented by ATCs, triggers in a defined interval
    /// </summary>
    public interface IPeriodicalIdentityChecker
    {
        /// <summary>
        /// Registering the channels starts the checks. Unregister them again to stop
        /// BreakerIsChanged from being raised.
        /// </summary>
        void RegisterChannels();
        void UnregisterChannels();

        /// <summary>
        /// Raised when the periodic check detects a change of breaker.
        /// </summary>
        event EventHandler<PeriodicalIdentityCheckerArgs> BreakerIsChanged;
    }
}
