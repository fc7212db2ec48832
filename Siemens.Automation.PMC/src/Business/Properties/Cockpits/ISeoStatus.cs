/*
 * Status view for the Mccb device: six value channels such as spring loaded states, operating
 * mode, trip mode, error state and waiting for acknowledge. Each channel has a matching name
 * property. Dropdown collections serve the operating and trip mode values, and two methods give
 * the channels and names as collections.
 */
namespace Siemens.Automation.PMC.Business.Properties.Cockpits
{
    using System.Collections.Generic;

    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Devices.MCCB;

    public interface ISeoStatus
    {
        MCCBDevice Mccb { get; }

        /// <summary>
        /// Collection accessors that sit beside the individual channel and name properties below.
        /// </summary>
        IEnumerable<ICockpitValueInfo> GetAllChannels();

        IEnumerable<string> GetAllChannelNames();

        ICockpitValueInfo SpringTurnOnLoadedValue { get; }

        ICockpitValueInfo SpringTurnOffLoadedValue { get; }

        ICockpitValueInfo SeoOperatingModeValue { get; }

        ICockpitValueInfo SeoTripModeValue { get; }

        ICockpitValueInfo SeoErrorStateValue { get; }

        ICockpitValueInfo IsWaitingForAcknowledgeValue { get; }

        /// <summary>
        /// Name properties pair with the value properties of the same stem; for example,
        /// SeoTripModeName goes with SeoTripModeValue.
        /// </summary>
        string SpringTurnOnLoadedName { get; }

        string SpringTurnOffLoadedName { get; }

        string SeoOperatingModeName { get; }

        string SeoTripModeName { get; }
        
        string SeoErrorStateName { get; }

        string IsWaitingForAcknowledgeName { get; }

        DropDownCollection SeoOperatingModeDropDownCollection { get; }

        DropDownCollection SeoTripModeDropDownCollection { get; }
    }
}
