/*
 * Adapts a BreakerStatusDisplay to IBreakerStatus for one ProjectItem. Each name member forwards
 * to the display. Each channel member looks up that name in the project item's
 * ParameterSetChannels through Get<ICockpitValueInfo>, so every read does a fresh lookup with the
 * name the display reports at that moment. The drop-down collection is resolved through the
 * project item's parameter set, while ParentParameterSet is taken from the display.
 */
using Siemens.Automation.PMC.Business.Properties.Cockpits;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Properties
{
    public class BreakerStatusBreakerStatusDisplay : IBreakerStatus
    {
        /// <summary>
        /// Supplies the ParameterSetChannels and the parameter set used for every lookup in this
        /// adapter.
        /// </summary>
        private readonly ProjectItem m_ProjectItem;
        /// <summary>
        /// Source of all channel names, the communication-state flag and the drop-down list name;
        /// assigned once in the constructor.
        /// </summary>
        private readonly BreakerStatusDisplay m_Display;

        public BreakerStatusBreakerStatusDisplay(ProjectItem projectItem, BreakerStatusDisplay display)
        {
            m_ProjectItem = projectItem;
            m_Display = display;
        }

        /// <summary>
        /// The cast to IBreakerStatus is required because the name properties are explicit
        /// interface implementations and cannot be reached through this directly.
        /// </summary>
        ICockpitValueInfo IBreakerStatus.ChannelStatusCB
        {
            get { return m_ProjectItem.ParameterSetChannels.Get<ICockpitValueInfo>(((IBreakerStatus) this).ChannelStatusCBName); }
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
            get
            {
                return
                    m_ProjectItem.ParameterSetChannels.Get<ICockpitValueInfo>(
                        ((IBreakerStatus) this).ChannelPositionInFrameName);
            }
        }

        ICockpitValueInfo IBreakerStatus.ChannelPositionInFrameIsAvailable
        {
            get
            {
                return
                    m_ProjectItem.ParameterSetChannels.Get<ICockpitValueInfo>(
                        ((IBreakerStatus) this).ChannelPositionInFrameIsAvailableName);
            }
        }

        string IBreakerStatus.ChannelStatusCBName
        {
            get { return m_Display.ChannelStatusCBName; }
        }

        string IBreakerStatus.ChannelWarningTripUnitName
        {
            get { return m_Display.ChannelWarningTripUnitName; }
        }

        string IBreakerStatus.ChannelTripTripUnitName
        {
            get { return m_Display.ChannelTripTripUnitName; }
        }

        string IBreakerStatus.ChannelSetpointsName
        {
            get { return m_Display.ChannelSetpointsName; }
        }

        string IBreakerStatus.ChannelPositionInFrameName
        {
            get { return m_Display.ChannelPositionInFrameName; }
        }

        string IBreakerStatus.ChannelPositionInFrameIsAvailableName
        {
            get { return m_Display.ChannelPositionInFrameIsAvailableName; }
        }

        bool IBreakerStatus.DoNotCareOfCommunicationState
        {
            get { return m_Display.DoNotCareOfCommunicationState; }
        }

        DropDownCollection IBreakerStatus.DropDownCollection
        {
            get
            {
                // When the display has no drop-down list name the result is null, so no lookup is
                // attempted with an empty key.
                return m_Display.DropDownListName.IsNotNullOrEmpty()
                           ? m_ProjectItem.GetParameterSet().GetDropDownCollection(m_Display.DropDownListName)
                           : null;
            }
        }

        /// <summary>
        /// Taken from the display rather than from m_ProjectItem, unlike the drop-down collection
        /// above.
        /// </summary>
        ParameterSet IBreakerStatus.ParentParameterSet
        {
            get { return m_Display.ParentParameterSet; }
        }
    }
}
