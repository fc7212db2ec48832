/*
 * Supplies the fixed parameter-set names that the firmware update logic uses to read the update
 * state and its prepared and error indicators. The names are flat, with no parent path. Each
 * method is an explicit implementation of IFirmwareUpdateState, so callers reach it only through
 * that interface.
 */
namespace Siemens.Automation.PMC.Business.Devices.CDCActionHelpers
{
    using System.Diagnostics.CodeAnalysis;

    internal class CDCFirmwareUpdateState : IFirmwareUpdateState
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
