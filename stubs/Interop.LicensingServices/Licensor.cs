// Stands in for Interop.LicensingServices.Licensor (COM licence manager). No licence manager here: it finds no licence,
// hands out no licence file and transfers nothing.
using System;
using System.Collections.Generic;

namespace Interop.LicensingServices
{
    public class Licensor
    {
        public IEnumerable<License> SearchLicenses(string hostName)
        {
            return new License[0];
        }

        public byte[] GetLicenseFile(int productId, string firmwareVersion, byte[] payload)
        {
            throw new InvalidOperationException("No licence available");
        }

        public void TransferLicense(string hostName, string licenseKey)
        {
            throw new InvalidOperationException("No licence available");
        }
    }
}
