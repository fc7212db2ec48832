/*
 * Gets firmware strings per system file stream and checks a given version.
 */
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal interface IFwVersion
    {
        string GetFwString(SystemFileStreamId streamId);
        bool CheckFwVersion(DeviceVersion toCheckVersion);
    }
}
