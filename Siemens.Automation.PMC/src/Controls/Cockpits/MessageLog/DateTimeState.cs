/*
 * Validity of a logged timestamp; each member's LocalizedName key supplies its display text.
 */
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public enum DateTimeState
    {
        [LocalizedName("DateTimeState_Valid")]
        Valid = 0,
        [LocalizedName("DateTimeState_Inaccurate")]
        Inaccurate,
        [LocalizedName("DateTimeState_Supplement")]
        Supplement,
        /// <summary>
        /// A value of its own, 3, and not a flag combination.
        /// </summary>
        [LocalizedName("DateTimeState_InaccurateSupplement")]
        InaccurateSupplement,
    }
}
