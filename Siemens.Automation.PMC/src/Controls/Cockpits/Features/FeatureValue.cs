using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.Features
{
    /// <summary>
    /// One row of the features tree of a 3WA breaker: a feature, package or property with its
    /// value and license state. Id and Parent give the tree structure (Parent 0 is the root).
    /// </summary>
    public class FeatureValue
    {
        public int Id { get; set; }

        public int Parent { get; set; }

        public string Name { get; set; }

        public string Text { get; set; }

        public string Description { get; set; }

        public string Unit { get; set; }

        public string Content { get; set; }

        /// <summary>
        /// The value with its unit, as shown and reported.
        /// </summary>
        public string ContentText
        {
            get { return string.IsNullOrEmpty(Unit) || string.IsNullOrEmpty(Content) ? Content : Content + " " + Unit; }
        }

        public int ImageIndex { get; set; }

        public IParameterSetItem Item { get; set; }

        public bool IsProperty { get; set; }

        public bool IsPmf1Support { get; set; }

        public bool IsPmf2Support { get; set; }

        public bool IsPmf3Support { get; set; }

        public bool IsProtectionType { get; set; }

        /// <summary>
        /// 1 when the feature can be compared, else 0.
        /// </summary>
        public int FeatureType { get; set; }

        public bool IsIndividualLicense { get; set; }

        /// <summary>
        /// One of the FeatureLicenseType values.
        /// </summary>
        public int LicenseType { get; set; }

        public bool IsLicenseAvailable { get; set; }

        public string LicenseKey { get; set; }

        public int LicenseBitInt { get; set; }

        public byte[] LicenseBytes { get; set; }
    }

    /// <summary>
    /// Which license bit mask of the trip unit a feature belongs to (FeatureValue.LicenseType).
    /// </summary>
    public static class FeatureLicenseType
    {
        public const int Protection = (int)LicenseTypeList.ETU_Protection;

        public const int Application = (int)LicenseTypeList.ETU_Application;
    }
}
