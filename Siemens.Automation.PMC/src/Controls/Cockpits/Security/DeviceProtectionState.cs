/*
 * Internal flags for a device's protection state; ProtectedNotWaiting is bit 0 and
 * NotProtectedWaiting is bit 1.
 */
using System;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    [Flags]
    internal enum DeviceProtectionState
    {
        NotProtectedNotWaiting = 0,
        ProtectedNotWaiting    = 1,
        NotProtectedWaiting    = 2,
        ProtectedWaiting       = NotProtectedWaiting | ProtectedNotWaiting
    }
}
