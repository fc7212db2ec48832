/*
 * Supplies the fixed parameter-set names that the firmware update logic uses to read the update
 * state and its prepared and error indicators. The names are flat and are the same strings the CDC
 * state class returns. Each method is an explicit IFirmwareUpdateState implementation.
 */
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200_3200TActionHelpers
{
    internal class PAC2200_3200TFirmwareUpdateState : IFirmwareUpdateState
    {
        string IFirmwareUpdateState.GetFirmwareUpdateStateName()
        {
            return "FirmwareState";
        }

        string IFirmwareUpdateState.GetPreparedName()
        {
            return "FirmwareState_Prepared";
        }

        string IFirmwareUpdateState.GetPreparedErrorName()
        {
            return "FirmwareState_Prepare_Error";
        }

        string IFirmwareUpdateState.GetVerifyErrorName()
        {
            return "FirmwareState_Verify_Error";
        }

        string IFirmwareUpdateState.GetUpdateErrorName()
        {
            return "FirmwareState_Update_Error";
        }

        string IFirmwareUpdateState.GetSequenceErrorName()
        {
            return "FirmwareState_Sequence_Error";
        }
    }
}
