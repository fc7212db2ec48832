using Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    /// <summary>
    /// Creates an MCCB device from its lookup.
    /// </summary>
    public interface IMCCBCreator
    {
        /// <summary>
        /// Creates and returns an MCCB device.
        /// </summary>
        MCCBDevice CreateDevice();

        /// <summary>
        /// From which the MCCB can be created and will be stored in MCCB module element.
        /// </summary>
        IDeviceLookup DeviceLookup { get; }
    }
}
