/*
 * Data holder for a license registry entry; LicenseRegistryHandler writes and reads only SerialNo.
 */
using System;

namespace Siemens.Automation.PMC.Controls.Cockpits.Features
{
    public class RegistryData
    {
        public Guid Id { get; set; }
        public string SerialNo { get; set; }
        public string MLFB { get; set; }
        public string DeviceType { get; set; }
        public string LicenseName { get; set; }

        public string TimeStamp { get; set; }
    }
}
