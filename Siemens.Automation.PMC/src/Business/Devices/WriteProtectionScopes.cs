/*
 * Scopes of write protection, with implicit values 0 to 6.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    public enum WriteProtectionScopes
    {
        General,
        Display,
        Extrema,
        Communication,
        Password,
        TimeSettings,
        LimitSettings
    }
}
