/*
 * Lists the device lookups for breaker test views and returns the focused one.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    public interface IDeviceMappingContainer
    {
        System.Collections.Generic.IEnumerable<IDeviceLookup> GetDeviceLookups();

        IDeviceLookup GetFocusedDeviceLookup();
    }
}
