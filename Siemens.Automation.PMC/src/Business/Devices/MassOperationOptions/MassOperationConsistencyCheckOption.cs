/*
 * None is 0, so an unset or default option reads as None.
 */
namespace Siemens.Automation.PMC.Business.Devices.MassOperationOptions
{
    public enum MassOperationConsistencyCheckOption
    {
        None,
        Cancel,
        LoadFromDevice,
        LoadToDevice
    }
}
