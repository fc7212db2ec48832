/*
 * Holds which breaker and which open or close operation are selected.
 */
using Siemens.Automation.PMC.Business.Devices.ATC6300;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal interface IBreakerOpenCloseAction
    {
        OpenClose SelectedBreakerAndOperation { get; set; }
    }
}
