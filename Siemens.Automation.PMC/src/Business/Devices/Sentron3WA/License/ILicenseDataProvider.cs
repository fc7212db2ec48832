/*
 * Exposes a read-only ILicenseData instance.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.License
{
    public interface ILicenseDataProvider
    {
        ILicenseData LicenseData { get; }
    }
}
