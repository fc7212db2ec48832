/*
 * Lists six gateway states by position, from HANDOVER_SUCCESS 0 to TARGET_UPLOAD 5.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    internal enum EGSTATUS : int
    {
        HANDOVER_SUCCESS,
        ERROR,
        HOST_UPLOAD,
        VERIFICATION,
        READY_FOR_UPLOAD,
        TARGET_UPLOAD
    }
}
