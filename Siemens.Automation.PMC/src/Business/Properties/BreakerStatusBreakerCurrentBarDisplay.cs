/*
 * Adapts a BreakerCurrentBarDisplay to the IBreakerStatus interface. The channel names and flags
 * are read straight from the display, while each channel object is found by passing that name to
 * the project item's ParameterSetChannels. Every interface member is implemented explicitly, so
 * callers reach them only through an IBreakerStatus reference.
 */
using Siemens.Automation.PMC.Business.Properties.Cockpits;

namespace Siemens.Automation.PMC.Business.Properties
{
    public class BreakerStatusBreakerCurrentBarDisplay : IBreakerStatus
    {
        readonly ProjectItem m_ProjectItem;
        readonly BreakerCurrentBarDisplay m_Display;

        public BreakerCurrentBarDisplay Display { get { return m_Display; } }

        /// <summary>
        /// Both references are kept as given and used by every interface member below.
        /// </summary>
        public BreakerStatusBreakerCurrentBarDisplay(ProjectItem projectItem, BreakerCurrentBarDisplay display)
        {
            m_ProjectItem = projectItem;
            m_Display = display;
        }

        #region IBreakerStatus Members

        ICockpitValueInfo IBreakerStatus.ChannelStatusCB
        {
            // The cast is needed because the name properties are explicit interface members. Each
            // read runs a fresh lookup, so nothing is cached between calls.
            get { return m_ProjectItem.ParameterSetChannels.Get<ICockpitValueInfo>(((IBreakerStatus)this).ChannelStatusCBName); }
        }

        ICockpitValueInfo IBreakerStatus.ChannelWarningTripUnit
        {
            get { return m_ProjectItem.ParameterSetChannels.Get<ICockpitValueInfo>(((IBreakerStatus)this).ChannelWarningTripUnitName); }
        }

        ICockpitValueInfo IBreakerStatus.ChannelTripTripUnit
        {
            get { return m_ProjectItem.ParameterSetChannels.Get<ICockpitValueInfo>(((IBreakerStatus)this).ChannelTripTripUnitName); }
        }

        ICockpitValueInfo IBreakerStatus.ChannelSetpoints
        {
            get { return m_ProjectItem.ParameterSetChannels.Get<ICockpitValueInfo>(((IBreakerStatus)this).ChannelSetpointsName); }
        }

        ICockpitValueInfo IBreakerStatus.ChannelPositionInFrame
        {
            get { return m_ProjectItem.ParameterSetChannels.Get<ICockpitValueInfo>(((IBreakerStatus)this).ChannelPositionInFrameName); }
        }

        ICockpitValueInfo IBreakerStatus.ChannelPositionInFrameIsAvailable
        {
            get { return m_ProjectItem.ParameterSetChannels.Get<ICockpitValueInfo>(((IBreakerStatus)this).ChannelPositionInFrameIsAvailableName); }
        }

        /// <summary>
        /// Names are read from the display on every access, so renaming a channel on the display
        /// changes which channel the lookups above resolve.
        /// </summary>
        string IBreakerStatus.ChannelStatusCBName { get { return m_Display.ChannelStatusCBName; } }

        string IBreakerStatus.ChannelWarningTripUnitName { get { return m_Display.ChannelWarningTripUnitName; } }

        string IBreakerStatus.ChannelTripTripUnitName { get { return m_Display.ChannelTripTripUnitName; } }

        string IBreakerStatus.ChannelSetpointsName { get { return m_Display.ChannelSetpointsName; } }

        string IBreakerStatus.ChannelPositionInFrameName { get { return m_Display.ChannelPositionInFrameName; } }

        string IBreakerStatus.ChannelPositionInFrameIsAvailableName { get { return m_Display.ChannelPositionInFrameIsAvailableName; } }

        bool IBreakerStatus.DoNotCareOfCommunicationState { get { return m_Display.DoNotCareOfCommunicationState; } }

        /// <summary>
        /// Always null: this adapter exposes no drop-down collection.
        /// </summary>
        DropDownCollection IBreakerStatus.DropDownCollection { get { return null; } }

        /// <summary>
        /// Taken from the display, whereas the channel objects are resolved through the project
        /// item's channels.
        /// </summary>
        ParameterSet IBreakerStatus.ParentParameterSet { get { return m_Display.ParentParameterSet; } }

        #endregion
    }
}
