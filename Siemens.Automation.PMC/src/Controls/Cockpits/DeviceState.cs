/*
 * Two parallel state sets, one for breakers and one for end devices, with the same five members
 * and values.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits
{
    public enum BreakerState
    {
        Unknown = 0,
        Normal,
        New,
        Disconnected,
        Dead
    }

    public enum EndDeviceState
    {
        Unknown = 0,
        Normal,
        New,
        Disconnected,
        Dead
    }
}
