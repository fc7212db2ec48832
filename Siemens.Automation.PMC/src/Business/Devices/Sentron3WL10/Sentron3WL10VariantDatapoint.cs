/*
 * Rules for one datapoint of a variant: its mnemonic, whether it is editable, optional Min and Max
 * limits, and an optional array of Jim values. Each Is flag records whether the matching attribute
 * was present.
 */
using System.Diagnostics;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
    [DebuggerDisplay("Memeonic = {Memeonic} Editable = {Editable}")]
    public class Sentron3WL10VariantDatapoint
    {
        internal string Memeonic { get; set; }
        internal bool Editable { get; set; }
        internal bool IsMin { get; set; }
        internal bool IsMax { get; set; }
        internal float Min { get; set; }
        internal float Max { get; set; }
        /// <summary>
        /// Set when the J attribute exists, even if it is empty; JimValues is then null.
        /// </summary>
        internal bool IsJim { get; set; }
        internal double[] JimValues { get; set; }
    }
}
