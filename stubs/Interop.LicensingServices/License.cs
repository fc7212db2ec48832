// Stands in for Interop.LicensingServices.License (a licence found by the COM licence manager).
namespace Interop.LicensingServices
{
    public class License
    {
        public string Name { get; set; }
    }
}
