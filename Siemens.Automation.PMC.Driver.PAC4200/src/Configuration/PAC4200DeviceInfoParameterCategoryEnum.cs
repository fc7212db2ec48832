using System;
using Siemens.Automation.PMC.Base.Properties;

//-----------------------------------------------------------------------------
namespace Siemens.Automation.PMC.Driver.PAC4200.Configuration // namespace unchanged for reasons of compatibility
{
    /// <summary>
    /// Enumeration containing the names of all available device info property categories (inactive)
    /// </summary>
    [Serializable]
    public enum PAC4200DeviceInfoParameterCategoryEnum
    {
        /// <summary>
        /// Single category for device info; stored values are enum positions, so do not reorder.
        /// </summary>
        CatDeviceInfo,
    }
}
