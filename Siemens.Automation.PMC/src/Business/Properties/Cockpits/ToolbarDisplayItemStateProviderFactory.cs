/*
 * Maps a state-provider name to a newly created enabled-state provider, building a fresh instance
 * on each call.
 */
namespace Siemens.Automation.PMC.Business.Properties.Cockpits
{
    class ToolbarDisplayItemStateProviderFactory:IToolbarDisplayItemStateProviderFactory {

        public IToolbarDisplayItemEnabledStateProvider Create(string stateProvider)
        {
            IToolbarDisplayItemEnabledStateProvider toolbarDisplayItemStateProvider=null;
            // Both energy-counter names produce the same provider type, and only the Set case
            // passes its name to the constructor. Any other name, including null or empty, matches
            // no case, so null is returned.
            switch (stateProvider)
            {
                case "ResetLastTripMessage":
                    toolbarDisplayItemStateProvider= new ResetLastTripMessageDisplayItemStateProvider();
                    break;
                case "ResetEnergyCounters":
                    toolbarDisplayItemStateProvider = new EnergyCountersDeviceDisplayItemStateProvider();
                    break;
                case "SetEnergyCounters":
                    toolbarDisplayItemStateProvider = new EnergyCountersDeviceDisplayItemStateProvider(stateProvider);
                    break;
            }
            return toolbarDisplayItemStateProvider;
        }

    }
}
