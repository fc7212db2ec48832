/*
 * Gets or sets an ATC6300 operative mode: off, manual or automatic.
 */
using Siemens.Automation.PMC.Business.Devices.ATC6300;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal interface IATC6x00OperativeModeChange
    {
        OperativeModeType OperativeMode { get; set; }
    }
}
