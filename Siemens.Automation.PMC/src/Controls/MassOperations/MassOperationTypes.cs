/*
 * Lists the mass operations offered, in this order: upload, configuration download, date and time,
 * blinking, extrema reset, energy-counter reset and firmware update.
 */
using System.Collections.Generic;

using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.MassOperations
{
    public class MassOperationTypes : List<MassOperationType>
    {
        /// <summary>
        /// Blinking and firmware update use subclasses with their own Run or parameter control. The
        /// upload command's type routes it to the upload loop in MassOperationType.
        /// </summary>
        public MassOperationTypes()
        {
            base.Add(new MassOperationType(new MassOperationCommandActionUpload()));
            base.Add(new MassOperationType(new MassOperationCommand(TypeId.PAC4200, "DownloadConfiguration", true)));
            base.Add(new MassOperationType(new MassOperationCommand(TypeId.PAC4200, "DateAndTimeSettings", true)));
            base.Add(new MassOperationTypeSetBlinkingMode(new MassOperationCommand(TypeId.PAC4200, "SetBlinkingMode", false)));
            base.Add(new MassOperationType(new MassOperationCommand(TypeId.PAC4200, "ResetExtrema", true)));
            base.Add(new MassOperationType(new MassOperationCommand(TypeId.PAC1500, "ResetEnergyCounters", true)));
            base.Add(new MassOperationTypeFirmwareUpdate(new MassOperationCommand(TypeId.PAC4200, "UpdateFirmware", true)));
        }

    } 
}
