/*
 * COMMAND_VERIFICATION sits at 2 and pushes VERIFICATION to 5, unlike Verification, which is 3 in
 * TargetStatus.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    internal enum ETSTATUS : int
    {
        SUCCESS,
        ERROR,
        COMMAND_VERIFICATION,
        PREPARE_DOWNLOAD,
        DOWNLOADING,
        VERIFICATION,
        INSTALLATION,
        FINALIZING
    }
}
