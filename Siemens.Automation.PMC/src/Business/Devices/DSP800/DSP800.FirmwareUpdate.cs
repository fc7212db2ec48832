/*
 * Maps each firmware update state query to a fixed parameter-set name. Every indicator is given as
 * a path under "DSP_FIRMWARE_UPDATE_STATE". The explicit interface implementations are callable
 * only through IFirmwareUpdateState.
 */
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Automation.PMC.Business.Devices.DSP800
{
    internal class DSPFirmwareUpdateState : IFirmwareUpdateState
    {
        string IFirmwareUpdateState.GetFirmwareUpdateStateName()
        {
            return "DSP_FIRMWARE_UPDATE_STATE";
        }

        string IFirmwareUpdateState.GetPreparedName()
        {
            return "DSP_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_PREPARED";
        }

        string IFirmwareUpdateState.GetPreparedErrorName()
        {
            return "DSP_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_PREPARE_ERROR";
        }

        string IFirmwareUpdateState.GetVerifyErrorName()
        {
            return "DSP_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_VERIFY_ERROR";
        }

        string IFirmwareUpdateState.GetUpdateErrorName()
        {
            return "DSP_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_UPDATE_ERROR";
        }

        string IFirmwareUpdateState.GetSequenceErrorName()
        {
            return "DSP_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_SEQUENCE_ERROR";
        }
    }
}
