/*
 * Carries the identity of one device component: order number, serial number, hardware revision,
 * version text and a list of firmware versions. Properties are set only through the chaining With
 * methods, which modify and return the same instance, so anything holding that instance sees every
 * later change.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using System.Collections.Generic;

    public class Product
    {
        /// <summary>
        /// One firmware entry: the device id byte, the firmware kind such as APP, DPS or BL, and
        /// the version text read from the device.
        /// </summary>
        public class VersionType
        {
            public byte Device { get; private set; }
            public string Kind { get; private set; }
            public string VersionNumber { get; private set; }

            public VersionType(byte device, string kind, string versionNumber)
            {
                this.Device = device;
                this.Kind = kind;
                this.VersionNumber = versionNumber;
            }
        }

        public string MLFB { get; private set; }
        public string SerialNumber { get; private set; }
        public ushort Revision { get; private set; }
        public string Version { get; private set; }
        public IEnumerable<VersionType> Firmware { get; private set; }

        public Product WithMLFB(string mlfb)
        {
            this.MLFB = mlfb;
            return this;
        }

        public Product WithSerialNumber(string serialNumber)
        {
            this.SerialNumber = serialNumber;
            return this;
        }

        public Product WithRevision(ushort revision)
        {
            this.Revision = revision;
            return this;
        }

        public Product WithVersion(string version)
        {
            this.Version = version;
            return this;
        }

        public Product WithFirmware(IEnumerable<VersionType> firmware)
        {
            this.Firmware = firmware;
            return this;
        }
    }
}
