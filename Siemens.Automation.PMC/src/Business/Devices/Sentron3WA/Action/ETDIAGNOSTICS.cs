/*
 * Gives target diagnostics explicit values 0 to 12, so reordering the members keeps the codes.
 * INSTALATION_FAIL is 9 here while InstallationFail in TargetDiagnostics is 5, so casts between
 * them mismatch.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    internal enum ETDIAGNOSTICS : int
    {
        NO_ERROR = 0,
        INTEGRITY_CHECK_FAIL = 1,
        KEY_FAIL = 2,
        AUTHENTICATION_FAIL = 3,
        TARGET_UPLOAD_FAIL = 4,
        NO_AUTH_REJECT = 5,
        SECURITY_TOKEN_REJECT = 6,
        UNKNOWN_ARTEFACT = 7,
        ILLEGAL_FILE_SIZE = 8,
        INSTALATION_FAIL = 9,
        FINALIZING_FAIL = 10,
        VIP_SERIAL_NUMBER_MISMACH = 11,
        PROCESS_ERROR = 12
    }
}
