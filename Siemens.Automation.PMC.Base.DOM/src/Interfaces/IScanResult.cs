/*
 * One scan result entry, pairing driver info with connection and device communication parameters.
 */
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface IScanResult
    {
        DriverInfo DriverInfo { get; }
        Connection ConnectionInfo { get; }
        DeviceCommunicationParameters DevCommInfo { get; }
    }
}
