/*
 * Describes one license package as mutable data: its name, description, feature groups, a string
 * key, an individual-license flag, and license bits held both as an int and as bytes.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.License
{
    public interface ILicensePackage
    {
        string PackageName { get; set; }
        string PackageDescription { get; set; }
        List<IFeatureGroup> FeaturesList { get; set; }
        string LicenseKey { get; set; }
        bool IsIndividualLicense { get; set; }
        int LicenseBits { get; set; }
        byte[] LicenseBytes { get; set; }
    }
}
