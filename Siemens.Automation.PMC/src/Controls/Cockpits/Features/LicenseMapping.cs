/*
 * Pairs a property name with a license name, both fixed at construction, and collects License
 * objects for that pair through AddLicense or the settable list.
 */
using System.Collections.Generic;
using Interop.LicensingServices;

namespace Siemens.Automation.PMC.Controls.Cockpits.Features
{
    public class LicenseMapping
    {
        public List<License> Licenses { get; set; } = new List<License>();
        public string PropertyName { get; private set; }
        public string LicenseName { get; private set; }

        public LicenseMapping(string propertyName, string licenseName)
        {
            PropertyName = propertyName;
            LicenseName = licenseName;
        }

        public void AddLicense(License license)
        {
            Licenses.Add(license);
        }
    }
}
