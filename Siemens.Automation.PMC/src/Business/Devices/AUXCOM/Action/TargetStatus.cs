/*
 * Lists target status steps valued by position from Success 0 through Finalizing 6, so a default
 * value reads as Success.
 */
namespace Siemens.Automation.PMC.Business.Devices.AUXCOM.Action
{
    internal enum TargetStatus
    {
        Success,
        Error,
        PrepareDownload,
        Verification,
        Downloading,
        Installation,
        Finalizing
    }
}
