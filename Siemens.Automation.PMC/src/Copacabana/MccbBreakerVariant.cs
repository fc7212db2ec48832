/*
 * Describes one breaker variant together with the array of data point variants that belong to it.
 */
using System.Diagnostics;

namespace Siemens.Automation.PMC.Copacabana
{
    [DebuggerDisplay("MLFB={MLFB}, ETU={EtuType}")]
    public class MccbBreakerVariant
    {
        public string MLFB { get; set; }
        public Standards Standard { get; set; }
        public int Poles { get; set; }
        public string FrameSize { get; set; }
        public string EtuType { get; set; }
        public string In { get; set; }
        public int Aic { get; set; }
        public ProtectionItems ProtectionItem { get; set; }
        public ProtectionType ProtectionType { get; set; }
        public string Versions { get; set; }
        public MccbDataPointVariant[] DataPointVariants { get; set; }
        public MccbBreakerVariant()
        {
            // Starting with an empty array instead of null lets callers loop over
            // DataPointVariants without a null check, unless a caller later sets the property to
            // null.
            DataPointVariants = new MccbDataPointVariant[0];
        }

    }
}
