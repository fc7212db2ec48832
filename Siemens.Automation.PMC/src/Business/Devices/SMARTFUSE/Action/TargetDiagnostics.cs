/*
 * Lists target diagnostic results valued by position, from NoError 0 to ProcessError 7, so
 * default(TargetDiagnostics) is NoError.
 */
namespace Siemens.Automation.PMC.Business.Devices.SMARTFUSE.Action
{
    internal enum TargetDiagnostics
    {
        NoError,
        IntegrityCheckFail,
        KeyFail,
        AuthenticationFail,
        TargetUploadFail,
        InstallationFail,
        FinalizingFail,
        ProcessError
    }
}
