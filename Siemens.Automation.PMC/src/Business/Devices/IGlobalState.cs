/*
 * Supplies the names for global state, update mode, bootloader mode and readiness.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    internal interface IGlobalState
    {
        string GetGlobalStateName();
        string GetUpdateModeName();
        string GetBootloaderModeName();
        string GetIsReadyName();
    }
}
