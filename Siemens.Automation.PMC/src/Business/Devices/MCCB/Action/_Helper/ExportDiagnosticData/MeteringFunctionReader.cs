/*
 * Describes the MF part of an MCCB for diagnostic export. It gives two firmware version properties
 * to read, the MCCB system-file device id, the MCCB_MF_HKI_LOG file id and the short name "MF".
 * The properties are looked up from the device's parameter set each time PropertiesToBeRead is
 * enumerated. BootLoaderMode is set to false in the constructor, and Valid is left for callers to
 * set.
 */
namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action._Helper.ExportDiagnosticData
{
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Protocols;
    using System.Collections.Generic;

    internal class MeteringFunctionReader : IReader
    {
        private readonly Device m_Device;

        public bool BootLoaderMode { get; private set; }

        public IEnumerable<ICompoundElement> PropertiesToBeRead
        {
            get
            {
                // The iterator is deferred: each enumeration calls Get again, in this order, and
                // yields whatever Get returns, even for a missing key.
                yield return this.m_Device.ParameterSetProperties.Get<ICompoundElement>("IDENT_FW_MCCB_MF_IDENT_FW_VERSION_MCCB_MF_FW_VERSION_BL_FW_VERSION");
                yield return this.m_Device.ParameterSetProperties.Get<ICompoundElement>("IDENT_FW_MCCB_MF_IDENT_FW_VERSION_MCCB_MF_FW_VERSION_APP_FW_VERSION");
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
                return SystemFileFileIds.MCCB_MF_HKI_LOG;
            }
        }

        public string ShortName
        {
            get
            {
                return "MF";
            }
        }

        public bool Valid { get; set; }

        public MeteringFunctionReader(Device device)
        {
            this.m_Device = device;
            this.BootLoaderMode = false;
        }
    }
}
