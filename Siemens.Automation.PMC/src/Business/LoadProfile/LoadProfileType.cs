/*
 * Selects an energy or a power load profile; energy is the default value.
 */
namespace Siemens.Automation.PMC.Business.LoadProfile
{
    public enum LoadProfileType
    {
        LoadProfileEnergy,

        LoadProfilePower,
    }
}
