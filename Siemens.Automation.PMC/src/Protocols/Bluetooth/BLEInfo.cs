/*
 * An interop struct for a notification state, and an enum of notification states that runs from
 * idle and busy through ready to timeout and error.
 */
using System.Runtime.InteropServices;

namespace Siemens.Automation.PMC.Protocols.Bluetooth
{
    /// <summary>
    /// Sequential layout keeps the field order for native code. Two ushorts give a 4-byte struct,
    /// because Pack = 8 adds no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 8)]
    // ReSharper disable once InconsistentNaming
    public struct BLENotficationState
    {
        public ushort status;
        public ushort reserved;
    }

    enum BLENotificationStatus
    {
        MB_STATE_IDLE = 0,
        MB_STATE_BUSY_LOCAL = 1,
        MB_STATE_BUSY_REMOTE = 2,
        MB_STATE_READY = 3,
        MB_STATE_ERR_TIMEOUT = 4,
        MB_STATE_ERR = 5
    }
}
