/*
 * Describes one feature group as mutable data. It holds its property name, name lists for
 * available and capable features, and flags for the license kind and for categories such as
 * Pmf1Type or ProtectionType.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.License
{
    public interface IFeatureGroup
    {
        string PropertyName { get; set; }
        bool IsIndividualLicense { get; set; }
        List<string> FeatureAvailable { get; set; }
        List<string> FeatureCapable { get; set; }
        bool Pmf1Type { get; set; }
        bool Pmf2Type { get; set; }
        bool Pmf3Type { get; set; }
        bool ProtectionType { get; set; }
        bool IsComparableType { get; set; }
    }
}
