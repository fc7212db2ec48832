/*
 * Holds a settable count of suspended dependencies.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    public interface ISuspendChanges
    {
        int SuspendDependenciesCount { get; set; }
    }
}
