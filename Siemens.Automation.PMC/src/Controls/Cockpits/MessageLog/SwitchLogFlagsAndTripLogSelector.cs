/*
 * Bit flags for switch log values and trip log selectors.
 */
using System;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;
using DevExpress.XtraVerticalGrid;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    [Flags]
    public enum SwitchLogFlags : UInt32
    {
        /// <summary>
        /// Top bit of a 32-bit value; (value &amp; StateOn) != 0 tests it, and 0x80000005, for
        /// example, has it set.
        /// </summary>
        StateOn = 0x80000000
    }

    [Flags]
    public enum TripLogSelector : byte
    {
        /// <summary>
        /// Each member is one bit of a byte; ReferenceOID | Timestamp, for example, is 0x0C.
        /// </summary>
        Nothing = 0,
        Reserved0 = 1 << 0,
        Reserved1 = 1 << 1,
        ReferenceOID = 1 << 2,
        Timestamp = 1 << 3,
        MCCBTripInfo = 1 << 4,
        TestTrip = 1 << 5,
        SupplementalEntry = 1 << 6,
        TripLogExtension = 1 << 7
    }
}
