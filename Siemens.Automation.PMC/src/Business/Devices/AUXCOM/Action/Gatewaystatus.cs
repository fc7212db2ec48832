/*
 * Lists gateway status steps, valued by position from HandoverSuccess 0 to Finalizing 7, so
 * inserting a member renumbers the later ones.
 */
namespace Siemens.Automation.PMC.Business.Devices.AUXCOM.Action
{
    internal enum Gatewaystatus
    {
        HandoverSuccess,
        Error,
        HostUpload,
        Verification,
        ReadyForUpload,
        TargetUpload,
        SelfProcessing,
        Finalizing
    }
}
