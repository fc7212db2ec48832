/*
 * Returns the fixed names of a BDS firmware-update-state parameter and of five of its flags. Each
 * flag name is the group name, a slash, then the flag name.
 */
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    internal class BDSFirmwareUpdateState : IFirmwareUpdateState
    {
        /// <summary>
        /// These are explicit interface implementations, so they can only be called through an
        /// IFirmwareUpdateState reference and not on the class itself.
        /// </summary>
        string IFirmwareUpdateState.GetFirmwareUpdateStateName()
        {
            return "BDS_FIRMWARE_UPDATE_STATE";
        }

        string IFirmwareUpdateState.GetPreparedName()
        {
            return "BDS_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_PREPARED";
        }

        string IFirmwareUpdateState.GetPreparedErrorName()
        {
            return "BDS_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_PREPARE_ERROR";
        }

        string IFirmwareUpdateState.GetVerifyErrorName()
        {
            return "BDS_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_VERIFY_ERROR";
        }

        string IFirmwareUpdateState.GetUpdateErrorName()
        {
            return "BDS_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_UPDATE_ERROR";
        }

        string IFirmwareUpdateState.GetSequenceErrorName()
        {
            return "BDS_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_SEQUENCE_ERROR";
        }
    }
}
