/*
 * Describes the PF part of an MCCB for diagnostic export. It gives three firmware version
 * properties (bootloader, application and DPS), the MCCB system-file device id, the
 * MCCB_PF_HKI_LOG file id and the short name "PF". The properties are looked up from the device's
 * parameter set each time PropertiesToBeRead is enumerated. BootLoaderMode is set to false in the
 * constructor, and Valid is left for callers to set.
 */
namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action._Helper.ExportDiagnosticData
{
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Protocols;
    using System.Collections.Generic;

    internal class ProtectionFunctionReader : IReader
    {
        private readonly Device m_Device;

        public bool BootLoaderMode { get; private set; }

        public IEnumerable<ICompoundElement> PropertiesToBeRead
        {
            get
            {
                // The iterator is deferred, so each enumeration repeats these three lookups in
                // this order.
                yield return this.m_Device.ParameterSetProperties.Get<ICompoundElement>("IDENT_FW_ETU_IDENT_FW_VERSION_FW_VERSION_BL_FW_VERSION");
                yield return this.m_Device.ParameterSetProperties.Get<ICompoundElement>("IDENT_FW_ETU_IDENT_FW_VERSION_FW_VERSION_APP_FW_VERSION");
                yield return this.m_Device.ParameterSetProperties.Get<ICompoundElement>("IDENT_FW_ETU_IDENT_FW_VERSION_FW_VERSION_DPS_FW_VERSION");
            }
        }

        public SystemFileDeviceId DeviceId
        {
            get
            {
                return SystemFileDeviceIds.MCCB;
            }
        }

        public SystemFileFileId FileId
        {
            get
            {
                return SystemFileFileIds.MCCB_PF_HKI_LOG;
            }
        }

        public string ShortName
        {
            get
            {
                return "PF";
            }
        }

        public bool Valid { get; set; }

        public ProtectionFunctionReader(Device device)
        {
            this.m_Device = device;
            this.BootLoaderMode = false;
        }
    }
}
