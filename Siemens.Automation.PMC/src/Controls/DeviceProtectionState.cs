/*
 * Two flags, protected (1) and waiting (2); ProtectedWaiting sets both, giving 3.
 */
namespace Siemens.Automation.PMC.Controls
{
    using System;

    [Flags]
    internal enum DeviceProtectionState
    {
        NotProtectedNotWaiting = 0,
        ProtectedNotWaiting = 1,
        NotProtectedWaiting = 2,
        ProtectedWaiting = 3,
    }
}
