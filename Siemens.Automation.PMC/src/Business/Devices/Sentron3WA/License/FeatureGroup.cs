using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.License
{
    /// <summary>
    /// One licence feature of the trip unit: the device properties that tell whether it is
    /// licensed (available) and whether the unit can carry it (capable).
    /// </summary>
    public class FeatureGroup : IFeatureGroup
    {
        public string PropertyName { get; set; }
        public bool IsIndividualLicense { get; set; }
        public List<string> FeatureAvailable { get; set; } = new List<string>();
        public List<string> FeatureCapable { get; set; } = new List<string>();
        public bool Pmf1Type { get; set; }
        public bool Pmf2Type { get; set; }
        public bool Pmf3Type { get; set; }
        public bool ProtectionType { get; set; }
        public bool IsComparableType { get; set; }
    }
}
