/*
 * Supplies the channel names the firmware updater reads to learn each update outcome, each a fixed
 * "group/entry" path under "TD_FIRMWARE_UPDATE_STATE". The members are explicit interface
 * implementations, reachable only through IFirmwareUpdateState.
 */
using Siemens.Automation.PMC.Common;

namespace Siemens.Automation.PMC.Business.Devices.TD400.Action
{
    internal class TD400FirmwareUpdateState : IFirmwareUpdateState
    {
        string IFirmwareUpdateState.GetFirmwareUpdateStateName()
        {
            return "TD_FIRMWARE_UPDATE_STATE";
        }

        string IFirmwareUpdateState.GetPreparedName()
        {
            return "TD_FIRMWARE_UPDATE_STATE/Prepare_Update_Mode_Success";
        }

        string IFirmwareUpdateState.GetPreparedErrorName()
        {
            return "TD_FIRMWARE_UPDATE_STATE/Prepare_Update_Mode_Failure";
        }

        string IFirmwareUpdateState.GetVerifyErrorName()
        {
            return "TD_FIRMWARE_UPDATE_STATE/Verify_Update_Mode_Failure";
        }

        string IFirmwareUpdateState.GetUpdateErrorName()
        {
            return "TD_FIRMWARE_UPDATE_STATE/Leave_Update_Mode_Success";
        }

        string IFirmwareUpdateState.GetSequenceErrorName()
        {
            return "TD_FIRMWARE_UPDATE_STATE/Abort_Update_Mode_Success";
        }
    }
}
