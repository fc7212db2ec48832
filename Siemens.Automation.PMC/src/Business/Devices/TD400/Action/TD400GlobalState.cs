/*
 * Supplies the state names the firmware updater uses to detect update and ready modes, as fixed
 * strings in the same "TD_FIRMWARE_UPDATE_STATE" group as the update-state class.
 */
using Siemens.Automation.PMC.Common;

namespace Siemens.Automation.PMC.Business.Devices.TD400.Action
{
    internal class TD400GlobalState : IGlobalState
    {
        string IGlobalState.GetGlobalStateName()
        {
            return "TD_FIRMWARE_UPDATE_STATE";
        }

        string IGlobalState.GetUpdateModeName()
        {
            return "TD_FIRMWARE_UPDATE_STATE/Enter_Update_Mode_Success";
        }

        string IGlobalState.GetBootloaderModeName()
        {
            return "";
        }

        string IGlobalState.GetIsReadyName()
        {
            return "TD_FIRMWARE_UPDATE_STATE/Leave_Update_Mode_Success";
        }
    }
}
