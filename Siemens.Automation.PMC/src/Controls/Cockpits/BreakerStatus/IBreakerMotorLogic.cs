/*
 * Contract that takes CBStatus updates through UpdateState and reports whether remote on, off and
 * clear are allowed; it is IDisposable, so its owner must dispose it.
 */
using System;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public interface IBreakerMotorLogic : IDisposable
    {
        bool RemoteTurnOnAllowed { get; }

        bool RemoteTurnOffAllowed { get; }

        bool RemoteClearAllowed { get; }

        bool IsWaitingForAcknowledge { get; }

        bool MarketIsSupported { get; }

        void UpdateState(CBStatus status);
    }
}
