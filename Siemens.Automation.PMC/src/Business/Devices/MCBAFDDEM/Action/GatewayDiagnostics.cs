/*
 * Lists gateway diagnostic results with implicit values from NoError 0 through ProcessError 7, so
 * reordering the members renumbers them.
 */
namespace Siemens.Automation.PMC.Business.Devices.MCBAFDDEM.Action
{
    internal enum GatewayDiagnostics
    {
        NoError,
        IntegrityCheckFail,
        KeyFail,
        AuthenticationFail,
        TargetUploadFail,
        SelfProcessingFail,
        HostUploadFail,
        ProcessError
    }
}
