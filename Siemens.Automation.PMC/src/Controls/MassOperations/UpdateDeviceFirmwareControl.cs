using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.MassOperations
{
    /// <summary>
    /// Firmware file, and for meters that have one the language pack, of one device type.
    /// </summary>
    public class UpdateDeviceFirmwareControl : FirmwareFilesControl
    {
        public UpdateDeviceFirmwareControl(TypeId typeId, IFirmwareFileProvider firmware, IFirmwareFileProvider languagePack = null)
            : base(typeId)
        {
            AddRow("Firmware", firmware, Properties.Resource.FileFilterFirmware);
            AddRow("Language pack", languagePack, Properties.Resource.FileFilterLanguagePack);
        }
    }
}
