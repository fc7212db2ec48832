/*
 * Describes the RCD part of the device for diagnostic export. It gives two firmware version
 * properties (application and DPS), the RCD system-file device id, the RCD_HKI_LOG file id and the
 * short name "RCD". The properties are looked up from the device's parameter set each time
 * PropertiesToBeRead is enumerated. BootLoaderMode is set to false in the constructor, and Valid
 * is left for callers to set.
 */
namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action._Helper.ExportDiagnosticData
{
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Protocols;
    using System.Collections.Generic;

    internal class RcdReader : IReader
    {
        private readonly Device m_Device;

        public bool BootLoaderMode { get; private set; }

        public IEnumerable<ICompoundElement> PropertiesToBeRead
        {
            get
            {
                // No bootloader version is yielded here, unlike the SEO and PF readers.
                yield return this.m_Device.ParameterSetProperties.Get<ICompoundElement>("RCD_IDENT_FW_IDENT_FW_VERSION_FW_VERSION_APP_FW_VERSION");
                yield return this.m_Device.ParameterSetProperties.Get<ICompoundElement>("RCD_IDENT_FW_IDENT_FW_VERSION_FW_VERSION_DPS_FW_VERSION");
            }
        }

        public SystemFileDeviceId DeviceId
        {
            get
            {
                return SystemFileDeviceIds.RCD;
            }
        }

        public SystemFileFileId FileId
        {
            get
            {
                return SystemFileFileIds.RCD_HKI_LOG;
            }
        }

        public string ShortName
        {
            get
            {
                return "RCD";
            }
        }

        public bool Valid { get; set; }

        public RcdReader(Device device)
        {
            this.m_Device = device;
            this.BootLoaderMode = false;
        }
    }
}
