/*
 * Creates an enabled-state provider from a string key.
 */
namespace Siemens.Automation.PMC.Business.Properties.Cockpits
{
    public interface IToolbarDisplayItemStateProviderFactory
    {
        IToolbarDisplayItemEnabledStateProvider Create(string stateProvider);
    }
}
