/*
 * Known load profile data versions; Unset is first and so is the default value.
 */
namespace Siemens.Automation.PMC.Business.LoadProfile
{
    public enum LoadProfileDataVersion
    {
        Unset,
        PAC4200_1_0,
        PAC4200_1_3,
        PAC2200_3_2
    }
}
