/*
 * Computes remote turn-on, turn-off and clear permissions, plus the waiting-for-acknowledge state,
 * for a device reached through an ISeoStatus. The constructor registers one channel for the SEO
 * error-state value with a newly created multiplexer. UpdateState reads that channel's current
 * value and extracts several bit crumbs from it through compound elements fetched lazily from the
 * device's channel parameter set: error state, operating mode, trip mode, acknowledge wait and the
 * two spring-loaded flags. Market support is evaluated once at construction, and Dispose removes
 * the channel from the multiplexer.
 */
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.Cockpits;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public class BreakerMotorLogicMccb : IBreakerMotorLogic
    {
        /// <summary>
        /// Holds the error-state channel whose value feeds every crumb read in UpdateState.
        /// </summary>
        protected IChannelMultiplexer m_ChannelMultiplexer;
        private bool m_IsDisposed;
        protected IRuntime Runtime;
        private readonly ISeoStatus m_SeoStatus;
        private ICompoundElement m_ErrorState;
        private ICompoundElement m_OperatingMode;
        private ICompoundElement m_TripMode;
        private ICompoundElement m_WaitForAcknowledge;
        private ICompoundElement m_SpringTurnOn;
        private ICompoundElement m_SpringTurnOff;
        private bool m_MarketIsSupported;

        public bool RemoteTurnOnAllowed { get; protected set; }
        public bool RemoteTurnOffAllowed { get; protected set; }
        public bool RemoteClearAllowed { get; protected set; }
        public bool IsWaitingForAcknowledge { get; protected set; }

        public bool MarketIsSupported
        {
            get { return m_MarketIsSupported; }
        }

        /// <summary>
        /// Resolved on first use. A null lookup result is not cached, so the lookup repeats on the
        /// next access, and the same holds for the other crumb properties below.
        /// </summary>
        private ICompoundElement ErrorState
        {
            get
            {
                if (m_ErrorState == null)
                {
                    m_ErrorState = m_SeoStatus.Mccb.ParameterSetChannels.Get<ICompoundElement>(m_SeoStatus.SeoErrorStateName);
                }
                return m_ErrorState;
            }
        }

        private ICompoundElement OperatingMode
        {
            get
            {
                if (m_OperatingMode == null)
                {
                    m_OperatingMode = m_SeoStatus.Mccb.ParameterSetChannels.Get<ICompoundElement>(m_SeoStatus.SeoOperatingModeName);                    
                }
                return m_OperatingMode;
            }
        }

        private ICompoundElement TripMode
        {
            get
            {
                if (m_TripMode == null)
                {
                    m_TripMode = m_SeoStatus.Mccb.ParameterSetChannels.Get<ICompoundElement>(m_SeoStatus.SeoTripModeName);                    
                }
                return m_TripMode;
            }
        }

        private ICompoundElement WaitForAcknowledge
        {
            get { return m_WaitForAcknowledge ?? (m_WaitForAcknowledge = m_SeoStatus.Mccb.ParameterSetChannels.Get<ICompoundElement>(m_SeoStatus.IsWaitingForAcknowledgeName)); }
        }

        private ICompoundElement SpringTurnOn
        {
            get { return m_SpringTurnOn ?? (m_SpringTurnOn = m_SeoStatus.Mccb.ParameterSetChannels.Get<ICompoundElement>(m_SeoStatus.SpringTurnOnLoadedName)); }
        }

        private ICompoundElement SpringTurnOff
        {
            get { return m_SpringTurnOff ?? (m_SpringTurnOff = m_SeoStatus.Mccb.ParameterSetChannels.Get<ICompoundElement>(m_SeoStatus.SpringTurnOffLoadedName)); }
        }

        public BreakerMotorLogicMccb(ISeoStatus seoStatus, IChannelMultiplexerFactory channelMultiplexerFactory, IRuntime runtime)
        {
            m_SeoStatus = seoStatus;
            m_ChannelMultiplexer = channelMultiplexerFactory.Create();
            m_ChannelMultiplexer.AddChannel(seoStatus.SeoErrorStateName, seoStatus.Mccb, true);
            IsWaitingForAcknowledge = false;
            Runtime = runtime;
            m_MarketIsSupported = GetMarketSupport();
        }

        /// <summary>
        /// Reads the Market property as an integer string, or "undef" when the property is missing,
        /// and looks it up in the DDC_Market drop-down. Only a found item whose name contains
        /// "/UL/3VA7" makes the result false; a missing collection or item yields true.
        /// </summary>
        private bool GetMarketSupport()
        {
            var marketProperty = m_SeoStatus.Mccb.GetProperty<IProperty>("Market");
            var market = marketProperty?.Value.ToInt().ToString() ?? "undef";
            var dropDownItem =
                m_SeoStatus.Mccb.GetParameterSet().GetDropDownCollection("DDC_Market")?.FindItemByValueMember(market);
            return dropDownItem?.Name.Contains("/UL/3VA7") != true;
        }

        public void UpdateState(CBStatus status)
        {
            // Without the channel, UpdateState changes nothing, so every permission keeps its
            // previous value.
            var channel = m_ChannelMultiplexer[m_SeoStatus.SeoErrorStateName];
            if (channel == null)
            {
                return;
            }

            // Cleared before any check so that each early return below leaves on, off and
            // acknowledge false.
            RemoteTurnOnAllowed = false;
            RemoteTurnOffAllowed = false;
            IsWaitingForAcknowledge = false;

            if (!Runtime.Running)
            {
                RemoteClearAllowed = false;
                return;
            }

            // Clear is decided before the validity checks, so it can remain true while the channel
            // data is invalid or the SEO reports an error.
            RemoteClearAllowed = GetRemoteClearAllowd(status);

            //not allow to operate if busy or error state or not remote operable
            if ((!IsChannelsValid(channel)) || (status == CBStatus.Undefined) || (IsSeoInErrorState(channel)) || (!IsSeoRemotelyOperable(channel)))
            {
                return;
            }

            // Opened and Closed are checked independently, so a status carrying both allows both
            // commands.
            if (status.HasFlag(CBStatus.StatusOpened))
            {
                RemoteTurnOnAllowed = true;
            }

            if (status.HasFlag(CBStatus.StatusClosed))
            {
                RemoteTurnOffAllowed = true;
            }

            // The trip-mode crumb is matched to a drop-down item by its numeric string. Automatic
            // reset allows on, and manual-or-auto reset allows off. Remote operation allows off
            // unless the acknowledge crumb is 1, in which case only IsWaitingForAcknowledge is
            // set. Any other or missing item adds nothing.
            if (status.HasFlag(CBStatus.StatusTripped))
            {
                var tripMode = m_SeoStatus.SeoTripModeDropDownCollection.FindItemByValueMember(CrumbValue(TripMode, channel).ToString());
                if (tripMode?.Name == "SnG_CD_SEO_TRIP_M_AUTOMATIC_RESET")
                {
                    RemoteTurnOnAllowed = true;
                }
                else if (tripMode?.Name == "SnG_CD_SEO_TRIP_M_MANUAL_OR_AUTO_RESET")
                {
                    RemoteTurnOffAllowed = true;
                }
                else if (tripMode?.Name == "SnG_CD_SEO_TRIP_M_REMOTE_OPERATION")
                {
                    if (CrumbValue(WaitForAcknowledge, channel) == 1)
                        IsWaitingForAcknowledge = true;
                    else
                        RemoteTurnOffAllowed = true;
                }
            }
            // The spring checks run last and override earlier results: a crumb of 0 removes the
            // permission even when opened, closed or the trip mode granted it.
            if (CrumbValue(SpringTurnOn, channel) == 0)
                RemoteTurnOnAllowed = false;
            if (CrumbValue(SpringTurnOff, channel) == 0)
                RemoteTurnOffAllowed = false;
        }

        /// <summary>
        /// Uses the first channel the multiplexer returns. Clear needs that device's PC interface
        /// to be "OverBDS" and the MessageTripped flag to be set.
        /// </summary>
        private bool GetRemoteClearAllowd(CBStatus status)
        {
            var channel = m_ChannelMultiplexer.GetChannels().FirstOrDefault();
            if (channel == null)
            {
                return false;
            }
            
            return channel.Device.Handle.Communication.PCInterface== "OverBDS" && status.HasFlag(CBStatus.MessageTripped);
        }

        /// <summary>
        /// Extracts the crumb's bits from the channel's current raw value and converts them to a
        /// 16-bit unsigned number, returned as int.
        /// </summary>
        private int CrumbValue(ICompoundElement crumb, ChannelValue channelValue)
        {
            return System.Convert.ToUInt16(crumb.GetBitCrumbValue(channelValue.CurrentValue.Value));
        }

        /// <summary>
        /// Any nonzero error-state crumb counts as an error.
        /// </summary>
        protected bool IsSeoInErrorState(ChannelValue seoErrorState)
        {
            return CrumbValue(ErrorState, seoErrorState) != 0;
        }

        /// <summary>
        /// The operating-mode crumb is matched to a drop-down item. An unknown value, or locked or
        /// manual mode, means not remotely operable; every other mode means operable.
        /// </summary>
        private bool IsSeoRemotelyOperable(ChannelValue seoOperatingModeValue)
        {
            var opModeValue = CrumbValue(OperatingMode, seoOperatingModeValue);
            var operatingMode = m_SeoStatus.SeoOperatingModeDropDownCollection.FindItemByValueMember(opModeValue.ToString());
            if (operatingMode == null || operatingMode.Name == "SnG_CD_SEO_OPERATING_M_LOCKED" || operatingMode.Name == "SnG_CD_SEO_OPERATING_M_MANUAL")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only ValidData counts; any other transfer state blocks on and off.
        /// </summary>
        private bool IsChannelsValid(ChannelValue channelValue)
        {
            return channelValue.DataTransfer == DataTransfer.ValidData;
        }

        public void Dispose()
        {
            // The flag makes repeated Dispose calls remove the channel only once.
            if (!m_IsDisposed)
            {
                m_IsDisposed = true;
                m_ChannelMultiplexer.RemoveChannel(m_SeoStatus.SeoErrorStateName);
            }
        }
    }
}
