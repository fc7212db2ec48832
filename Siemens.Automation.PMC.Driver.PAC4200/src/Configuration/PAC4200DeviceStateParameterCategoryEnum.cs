using System;
using Siemens.Automation.PMC.Base.Properties;

//-----------------------------------------------------------------------------
namespace Siemens.Automation.PMC.Driver.PAC4200.Configuration // namespace unchanged for reasons of compatibility
{
    /// <summary>
    /// Enumeration containing the names of all available device state property categories
    /// </summary>
    [Serializable]
    public enum PAC4200DeviceStateParameterCategoryEnum
    {
        CatDeviceState,
    }
}
