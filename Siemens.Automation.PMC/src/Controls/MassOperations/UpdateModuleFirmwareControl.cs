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
    /// Firmware files of the PAC expansion modules (PROFIBUS, PROFINET, N conductor, DI/DO); only
    /// the modules the selected devices carry are asked for.
    /// </summary>
    public class UpdateModuleFirmwareControl : FirmwareFilesControl
    {
        public UpdateModuleFirmwareControl(IFirmwareFileProvider profibus, IFirmwareFileProvider profinet, IFirmwareFileProvider nConductor, IFirmwareFileProvider dido)
            : base(TypeId.Empty)
        {
            AddRow("PROFIBUS module", profibus, Properties.Resource.FileFilterFirmware);
            AddRow("PROFINET module", profinet, Properties.Resource.FileFilterFirmware);
            AddRow("N conductor module", nConductor, Properties.Resource.FileFilterFirmware);
            AddRow("DI/DO module", dido, Properties.Resource.FileFilterFirmware);
        }

        public bool ProfibusRequired { get; set; }

        public bool ProfinetRequired { get; set; }

        public bool NConductorRequired { get; set; }

        public bool DidoRequired { get; set; }

        public void UpdateVisiblity()
        {
            SetRowVisible(0, ProfibusRequired);
            SetRowVisible(1, ProfinetRequired);
            SetRowVisible(2, NConductorRequired);
            SetRowVisible(3, DidoRequired);
        }
    }
}
