/*
 * Holds which line generator start or stop operation is selected.
 */
using Siemens.Automation.PMC.Business.Devices.ATC6300;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal interface IBreakerLineGenStartStopAction
    {
        StartStopLineGenerator SelectedGensetOperation { get; set; }
    }
}
