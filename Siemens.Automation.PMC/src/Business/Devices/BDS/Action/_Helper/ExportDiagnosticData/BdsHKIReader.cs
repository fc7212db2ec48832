/*
 * Lists the properties to read from a BDS device for a diagnostic export: the firmware versions of
 * the bootloader, the application and the DPS. They are tagged with fixed system-file device and
 * file ids.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action._Helper.ExportDiagnosticData
{
    internal class BdsHKIReader : IReader
    {
        private readonly Device m_Device;

        public bool BootLoaderMode { get; private set; }

        /// <summary>
        /// The iterator looks the three elements up on every enumeration rather than caching them.
        /// </summary>
        public IEnumerable<ICompoundElement> PropertiesToBeRead
        {
            get
            {
                yield return m_Device.ParameterSetProperties.Get<ICompoundElement>("BDS_ID_FW_VERSION_IDENT_FW_VERSION_FW_VERSION_BL_FW_VERSION");
                yield return m_Device.ParameterSetProperties.Get<ICompoundElement>("BDS_ID_FW_VERSION_IDENT_FW_VERSION_FW_VERSION_APP_FW_VERSION");
                yield return m_Device.ParameterSetProperties.Get<ICompoundElement>("BDS_ID_FW_VERSION_IDENT_FW_VERSION_FW_VERSION_DPS_FW_VERSION");
            }
        }

        public SystemFileDeviceId DeviceId { get { return SystemFileDeviceIds.COM800; } }
        public SystemFileFileId FileId { get { return SystemFileFileIds.COM800_HKI_LOG; } }
        /// <summary>
        /// The short name is always an empty string.
        /// </summary>
        public string ShortName { get { return ""; } }
        public bool Valid { get; set; }

        public BdsHKIReader(Device device, bool bootloaderMode = false)
        {
            m_Device = device;
            BootLoaderMode = bootloaderMode;
            // Starts valid; the public setter lets a caller mark the reader invalid later.
            Valid = true;
        }
    }
}
