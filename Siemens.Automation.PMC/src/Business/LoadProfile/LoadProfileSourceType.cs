/*
 * Where a load profile comes from; None is the default value.
 */
namespace Siemens.Automation.PMC.Business.LoadProfile
{
    public enum LoadProfileSourceType
    {
        None,

        Csv,

        Device,
    }
}
