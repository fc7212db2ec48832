/*
 * Exposes whether a breaker is closed, an event whose argument is a bool, and CheckIn and CheckOut
 * members.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus
{
    public interface ILineBreakerOnlineStatus
    {
        event EventHandler<bool> IsClosedValueChanged;

        bool IsClosed { get; }

        void CheckIn();

        void CheckOut();
    }
}
