/*
 * Holds settable license packages and feature groups, a read-only category list and a read-only
 * URL string. It also offers checks by feature name for the Pmf1 to Pmf3, protection,
 * individual-license and comparable types.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.License
{
    public interface ILicenseData
    {
        List<ILicensePackage> LicensePackages { get; set; }
        List<string> LicenseCategoryList { get; }
        string IndustryMallUrl { get; }
        bool IsPMF1_Type(string featureName);
        bool IsPMF2_Type(string featureName);
        bool IsPMF3_Type(string featureName);
        bool IsProtection_Type(string featureName);
        bool IsIndividualLicenseType(string featureName);
        List<IFeatureGroup> FeaturesList { get; set; }
        bool IsComparable(string featureName);
    }
}
