/*
 * Returns fixed parameter-set names for a BDS device's global state and for its update-mode and
 * bootloader-active flags. The is-ready name is an empty string.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    internal class BDSGlobalState : IGlobalState
    {
        string IGlobalState.GetGlobalStateName()
        {
            return "BDS_GLOBAL_STATE";
        }

        string IGlobalState.GetUpdateModeName()
        {
            return "BDS_GLOBAL_STATE/BDS_GLOBAL_DEVICE_STATE_GLOBAL_STATE_UPDATE_MODE";
        }

        string IGlobalState.GetBootloaderModeName()
        {
            return "BDS_GLOBAL_STATE/BDS_GLOBAL_DEVICE_STATE_BOOTLOADER_ACTIVE";
        }

        string IGlobalState.GetIsReadyName()
        {
            return "";
        }
    }
}
