/*
 * Unknown is last, with value 4, so default(OperativeMode) is Off, not Unknown.
 */
namespace Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus
{
    public enum OperativeMode { Off, Man, Aut, Test, Unknown};
}
