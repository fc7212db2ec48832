/*
 * Breaker status view: six cockpit value channels, each paired with a name property, plus a flag
 * to ignore the communication state, a dropdown collection and the owning parameter set.
 */
namespace Siemens.Automation.PMC.Business.Properties.Cockpits
{
    public interface IBreakerStatus
    {
        ICockpitValueInfo ChannelStatusCB { get; }

        ICockpitValueInfo ChannelWarningTripUnit { get; }

        ICockpitValueInfo ChannelTripTripUnit { get; }

        ICockpitValueInfo ChannelSetpoints { get; }

        ICockpitValueInfo ChannelPositionInFrame { get; }

        ICockpitValueInfo ChannelPositionInFrameIsAvailable { get; }

        /// <summary>
        /// Each name property here goes with the channel property of the same stem above; for
        /// example, ChannelSetpointsName goes with ChannelSetpoints.
        /// </summary>
        string ChannelStatusCBName { get; }

        string ChannelWarningTripUnitName { get; }

        string ChannelTripTripUnitName { get; }

        string ChannelSetpointsName { get; }

        string ChannelPositionInFrameName { get; }

        string ChannelPositionInFrameIsAvailableName { get; }

        bool DoNotCareOfCommunicationState { get; }

        DropDownCollection DropDownCollection { get; }

        ParameterSet ParentParameterSet { get; }
    }
}
