/*
 * Single-member category enumeration; CatDeviceState has the value 0.
 */
namespace Siemens.Automation.PMC.Driver.PAC3200.Configuration
{
    [System.Serializable]
    public enum PAC3200DeviceStateParameterCategoryEnum
    {
        CatDeviceState,
    }
}
