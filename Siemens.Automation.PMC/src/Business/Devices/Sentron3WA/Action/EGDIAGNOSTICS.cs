/*
 * Lists gateway diagnostics by position from 0 to 11. HOST_UPLOAD_FAIL is 10 here but
 * HostUploadFail is 6 in GatewayDiagnostics, so casts between the two enums mismatch.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    internal enum EGDIAGNOSTICS : int
    {
        NO_ERROR,
        INTEGRITY_CHECK_FAIL,
        KEY_FAIL,
        AUTHENTICATION_FAIL,
        TARGET_UPLOAD_FAIL,
        NO_AUTH_REJECT,
        SECURITY_TOKEN_REJECT,
        UNKNOWN_ARTEFACT,
        ILLEGAL_FILE_SIZE,
        TARGET_UPLOAD_SESSION_LOCKED,
        HOST_UPLOAD_FAIL,
        PROCESS_ERROR
    }
}
