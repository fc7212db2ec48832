/*
 * Gives this device type the shared Ethernet layout with no Port entry and RJ45 as the only
 * dropdown item.
 */
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettingsDSP800 : DeviceInterfaceSettings
    {      
        internal DeviceInterfaceSettingsDSP800(IProjectItemHandle handle)
            : base(handle)
        {
            SetDefaultEthernetInterface();
        }
    }
}
