/*
 * Gives a device access to its two-line online status object.
 */
namespace Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus
{
    public interface IATCDevice
    {
        ITwoLineAtcOnlineStatus OnlineStatus { get; }
    }
}
