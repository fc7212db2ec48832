/*
 * Produces the data for a breaker current bar. Open registers the needed channels and creates a
 * separate breaker status logic for the device through the factory. Each CalculateBarValues call
 * then reads the registered channels by name and fills a fresh CBStatusValue with the current
 * limit, the phase, the current, the breaker status and the time-to-trip values. Open has to run
 * before CalculateBarValues, because the status logic is only assigned there. The time-to-trip
 * scale maximum is stored in the instance and carries over from one calculation to the next.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    using System;
    using System.Globalization;

    using log4net;

    using Business;
    using Business.Devices;
    using Business.Properties;
    using Business.Properties.Cockpits;

    using Runtime;
    using Utils;
    using PMC.Utils;

    public class BreakerCurrentBarLogic : BreakerOverviewLogic
    {
        /// <summary>
        /// Used only to report a time-to-trip status byte that marks the value as invalid.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Copied into LimitEnabled on every calculation; nothing in this class changes it from
        /// true.
        /// </summary>
        protected bool m_LimitIsEnabled = true;
        /// <summary>
        /// Top of the time-to-trip scale for devices that are not Sentron3VA. It only grows, so
        /// after readings 400, 700 and 300 it stays at 700. It is reset to 0 only when the
        /// display's time-to-trip channel is not a Channel.
        /// </summary>
        private long m_TimeToTrip100Percent;
        /// <summary>
        /// Last time-to-trip value accepted for the bar, shown against the maximum above.
        /// </summary>
        private long m_TimeToTripActPercent;
        /// <summary>
        /// Created in Open; CalculateBarValues asks it for the breaker status flags.
        /// </summary>
        private BreakerStatusLogic m_BreakerStatusLogic;

        public override void Open(Device device, IBreakerStatus idisplay)
        {
            base.Open(device, idisplay);

            // Only current-bar displays get the channel registrations below; other displays only
            // go through the base and status-logic setup.
            var breakerCurrentbarDisplay = idisplay as BreakerStatusBreakerCurrentBarDisplay;

            if (breakerCurrentbarDisplay != null)
            {
                var display = breakerCurrentbarDisplay.Display;

                // Version parsing throws if the firmware revision string is not in a version
                // format; the version is only needed for 3VA devices.
                var firmwareRevision = device.Handle.TypeId == TypeId.Sentron3VA ? new Version(device.FirmwareRevision) : null;

                // Channels are registered under the display's channel names, and
                // CalculateBarValues reads them back by the same names.
                m_ChannelMultiplexer.AddChannel(display.ChannelActiveParaSetName, device, idisplay.DoNotCareOfCommunicationState);
                m_ChannelMultiplexer.AddChannel(display.ChannelMaxCurrentName, device, idisplay.DoNotCareOfCommunicationState);
                m_ChannelMultiplexer.AddChannel(display.ChannelMaxCurrentPhaseName, device, idisplay.DoNotCareOfCommunicationState);
                m_ChannelMultiplexer.AddChannel(display.ChannelParaIrAName, device, idisplay.DoNotCareOfCommunicationState);

                // For Sentron3WA the IrB channel ignores the display's communication-state setting
                // and always passes true.
                if (device.Handle.TypeId == TypeId.Sentron3WA)
                {
                    // In certain versions of srdv2 files button and link to warning/trip unit do not exist.
                    m_ChannelMultiplexer.AddChannel(display.ChannelParaIrBName, device, true);
                }
                else
                {
                    m_ChannelMultiplexer.AddChannel(display.ChannelParaIrBName, device, idisplay.DoNotCareOfCommunicationState);
                }

                // The time-to-trip channel is registered for every non-3VA device, and for 3VA
                // only from firmware 4.3 on. For example, 4.2 is skipped and 4.3.1 is registered.
                // The left operand short-circuits, so firmwareRevision, which is null for other
                // types, is never compared.
                if (device.Handle.TypeId != TypeId.Sentron3VA || (device.Handle.TypeId == TypeId.Sentron3VA && firmwareRevision.CompareTo(new Version(4, 3)) >= 0))
                {
                    m_ChannelMultiplexer.AddChannel(display.ChannelTimeToTripName, device, idisplay.DoNotCareOfCommunicationState);
                }
            }

            // The status logic registers its own channels in its Open call, using the same
            // display.
            m_BreakerStatusLogic = BreakerLogicFactory.CreateBreakerStatusLogic(device);
            m_BreakerStatusLogic.Open(device, idisplay);
        }

        public override void Close()
        {
            // The null-conditional covers a Close that runs before Open has assigned the logic.
            m_BreakerStatusLogic?.Close();
            base.Close();
        }

        /// <summary>
        /// Each helper writes only the fields whose channel data is present, so missing data leaves
        /// the constructor defaults in place. Every helper checks its channel values for null
        /// before using them.
        /// </summary>
        public CBStatusValue CalculateBarValues(ProjectItem projectItem, BreakerCurrentBarDisplay display)
        {
            var cbStatusValue = new CBStatusValue();

            var maxCurrentChannelValue = m_ChannelMultiplexer[display.ChannelMaxCurrentName];
            var maxCurrentPhaseChannelValue = m_ChannelMultiplexer[display.ChannelMaxCurrentPhaseName];
            var activeParaSetChannelValue = m_ChannelMultiplexer[display.ChannelActiveParaSetName];
            var paraIrAChannelValue = m_ChannelMultiplexer[display.ChannelParaIrAName];
            var paraIrBChannelValue = m_ChannelMultiplexer[display.ChannelParaIrBName];
           
            var timeToTripChannelValue = m_ChannelMultiplexer[display.ChannelTimeToTripName];

            GetCurrentLimit(display, paraIrBChannelValue, cbStatusValue, paraIrAChannelValue, activeParaSetChannelValue);

            GetPhaseValue(display, maxCurrentPhaseChannelValue, cbStatusValue);

            GetCurrentValue(display, maxCurrentChannelValue, cbStatusValue);

            // A new wrapper combining the project item and the display is built on each call, for
            // the status logic to read its channels from.
            cbStatusValue.CBStatus = m_BreakerStatusLogic.GetBreakerStatus(new BreakerStatusBreakerCurrentBarDisplay(projectItem, display));

            CalculateTimeBar(display, cbStatusValue, timeToTripChannelValue, maxCurrentChannelValue);

            cbStatusValue.LimitEnabled = m_LimitIsEnabled;

            return cbStatusValue;
        }

        /// <summary>
        /// Chooses which parameter supplies the limit. If the active parameter set's bit crumb is
        /// non-zero, for example 1, the IrB value is used; otherwise the IrA value is used. IrA is
        /// also used when the active-set channel is missing, has no value, or is not a BitCrumb.
        /// The IrA description is set even without a value, but the IrB description is only set
        /// when IrB has one. Math.Round rounds halves to even, so 630.5 becomes 630.
        /// </summary>
        protected virtual void GetCurrentLimit(BreakerCurrentBarDisplay display, ChannelValue paraIrBChannelValue, CBStatusValue cbStatusValue, ChannelValue paraIrAChannelValue, ChannelValue activeParaSetChannelValue)
        {
            var showMainCurrentLimit = true;

            if (activeParaSetChannelValue != null)
            {
                if (activeParaSetChannelValue.CurrentValue.HasValue)
                {
                    var channel = display.ChannelActiveParaSet as BitCrumb;

                    if (channel != null)
                        if (Convert.ToUInt16(channel.GetBitCrumbValue(activeParaSetChannelValue.CurrentValue.Value)) != 0)
                        {
                            showMainCurrentLimit = false;
                        }
                }
            }

            if (showMainCurrentLimit)
            {
                var chConfig = m_Device.ParameterSetChannels.Get<IChannel>(display.ChannelParaIrAName);

                if (chConfig != null)
                {
                    cbStatusValue.LimitDescription = chConfig.Text;
                }

                if (paraIrAChannelValue != null)
                {
                    if (paraIrAChannelValue.CurrentValue.HasValue)
                    {
                        if (chConfig != null)
                        {
                            cbStatusValue.LimitUnit = chConfig.Unit;
                        }

                        cbStatusValue.LimitQuality = paraIrAChannelValue.DataTransfer;
                        cbStatusValue.LimitValue = (long)Math.Round(paraIrAChannelValue.CurrentValue.Value);
                        return;
                    }
                }
            }
            else
            {
                if (paraIrBChannelValue != null)
                {
                    if (paraIrBChannelValue.CurrentValue.HasValue)
                    {
                        var chConfig = m_Device.ParameterSetChannels.Get<IChannel>(display.ChannelParaIrBName);

                        if (chConfig != null)
                        {
                            cbStatusValue.LimitDescription = chConfig.Text;
                            cbStatusValue.LimitUnit = chConfig.Unit;
                        }

                        cbStatusValue.LimitQuality = paraIrBChannelValue.DataTransfer;
                        cbStatusValue.LimitValue = (long)Math.Round(paraIrBChannelValue.CurrentValue.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the phase as the text of a dropdown item. It returns with the defaults when there
        /// is no value or the value is NaN. When the value is usable, the quality is set before the
        /// lookup, so a value with no matching item still carries a quality but keeps an empty
        /// PhaseValue.
        /// </summary>
        protected virtual void GetPhaseValue(BreakerCurrentBarDisplay display, ChannelValue maxCurrentPhaseChannelValue, CBStatusValue cbStatusValue)
        {
            if (maxCurrentPhaseChannelValue == null || !maxCurrentPhaseChannelValue.CurrentValue.HasValue)
            {
                return;
            }

            var phase = maxCurrentPhaseChannelValue.CurrentValue.Value;

            // 3WL 7VA: returns NaN during CONNECTING or OFFLINE
            if (double.IsNaN(phase))
            {
                return;
            }

            cbStatusValue.PhaseQuality = maxCurrentPhaseChannelValue.DataTransfer;

            var channel = display.ChannelMaxCurrentPhase as BitCrumb;

            if (channel != null)
            {
                if (channel.DropDownListName.IsNotNullOrEmpty())
                {
                    // The bit crumb is extracted from the raw value and formatted with the
                    // invariant culture, so the match against the item's value member does not
                    // depend on the UI culture.
                    var textItem = channel.DropDownCollection.FindItemByValueMember(channel.GetBitCrumbValue(phase).ToString(CultureInfo.InvariantCulture));

                    if (textItem != null)
                    {
                        cbStatusValue.PhaseValue = textItem.DisplayMember;
                    }
                }
            }
            else
            {
                var dropdownedChannel = display.ChannelMaxCurrentPhase as Channel;

                if (dropdownedChannel != null && !string.IsNullOrEmpty(dropdownedChannel.DropDownListName))
                {
                    // Sentrons do not use bit crumbs with dropdown list, but standard channels
                    var textItem = dropdownedChannel.DropDownCollection.FindItemByValueMember(Convert.ToInt32(phase).ToString(CultureInfo.InvariantCulture));

                    if (textItem != null)
                    {
                        cbStatusValue.PhaseValue = textItem.DisplayMember;
                    }
                }
            }
        }
        
        /// <summary>
        /// Fills the current description, unit, quality and value. The description is cut at the
        /// first " (", so "Max current (L1)" becomes "Max current". The unit, quality and value are
        /// set only when the channel has a value, and the value is rounded to a long.
        /// </summary>
        protected virtual void GetCurrentValue(BreakerCurrentBarDisplay display, ChannelValue maxCurrentChannelValue, CBStatusValue cbStatusValue)
        {
            var chConfig = m_Device.ParameterSetChannels.Get<IChannel>(display.ChannelMaxCurrentName);

            if (chConfig != null)
            {
                var currentText = chConfig.Text;

                var index = currentText.IndexOf(" (", StringComparison.Ordinal);
                if (index != -1)
                {
                    currentText = currentText.Substring(0, index);
                }

                cbStatusValue.CurrentDescription = currentText;
            }

            if (maxCurrentChannelValue != null)
            {
                if (maxCurrentChannelValue.CurrentValue.HasValue)
                {
                    if (chConfig != null)
                    {
                        cbStatusValue.CurrentUnit = chConfig.Unit;
                    }

                    cbStatusValue.CurrentQuality = maxCurrentChannelValue.DataTransfer;
                    cbStatusValue.CurrentValue = (long)Math.Round(maxCurrentChannelValue.CurrentValue.Value);
                }
            }
        }

        /// <summary>
        /// Runs only when both the time-to-trip and the max-current channels have values; otherwise
        /// DisplayMode stays ShowJustCurrentBar. Sentron3VA devices read raw bytes, and only from
        /// firmware 4.3. Other devices use the scaled value and the adaptive scale fields.
        /// </summary>
        protected virtual void CalculateTimeBar(BreakerCurrentBarDisplay display, CBStatusValue cbStatusValue, ChannelValue timeToTripChannelValue, ChannelValue maxCurrentChannelValue)
        {
            // calculate bar percentage for sensor
            if (timeToTripChannelValue != null)
            {
                if (timeToTripChannelValue.CurrentValue.HasValue)
                {
                    if (maxCurrentChannelValue != null)
                    {
                        if (maxCurrentChannelValue.CurrentValue.HasValue)
                        {

                            var channel = display.ChannelTimeToTrip as Channel;

                            if (channel != null)
                            {
                                if (m_Device.Handle.TypeId == TypeId.Sentron3VA)
                                {
                                    // The Version constructor throws for a firmware string that is
                                    // not in version format, the same as in Open.
                                    var firmwareRevision = new Version( m_Device.FirmwareRevision );

                                    if ( firmwareRevision.CompareTo( new Version( 4, 3 ) ) >= 0 )
                                    {
                                        // Looked up again by the same channel name, so that its
                                        // RawValue bytes can be read.
                                        var timeToTripChannel = TimeToTripChannelValue( display );

                                        if( timeToTripChannel == null )
                                        {
                                            return;
                                        }

                                        // For 3VA firmware 4.3 or newer the raw bytes carry a
                                        // status in byte 0 and the time in seconds in byte 1; a
                                        // status byte with all bits set marks the value as
                                        // invalid.
                                        var timeToTripStatus = Convert.ToUInt16( timeToTripChannel.RawValue[ 0 ] );

                                        if( timeToTripStatus != byte.MaxValue )
                                        {
                                            cbStatusValue.DisplayMode = CBStatusCurrentBar.ShowCurrentAndTimeToTrip;

                                            int timeToTripValue = Convert.ToInt32( timeToTripChannel.RawValue[ 1 ] );

                                            cbStatusValue.TimeToTripValue = timeToTripValue;

                                            cbStatusValue.TimeToTripUnit = "s";
                                        }
                                        else
                                        {
                                            // With status 255 the display mode is left unchanged,
                                            // so only the current bar is shown.
                                            logger.InfoFormat( "status is invalid:{0}", timeToTripStatus );
                                        }
                                    }
                                }
                                else
                                {
                                    // The cast truncates, so 12.9 becomes 12.
                                    var timeToTripValue = (long)timeToTripChannelValue.CurrentValue.Value;

                                    // Both channels must carry ValidData and the value must be
                                    // below 1000; otherwise nothing is written and the scale
                                    // fields keep their old values.
                                    if (timeToTripChannelValue.DataTransfer == DataTransfer.ValidData && maxCurrentChannelValue.DataTransfer == DataTransfer.ValidData && timeToTripValue < 1000)
                                    {
                                        cbStatusValue.DisplayMode = CBStatusCurrentBar.ShowCurrentAndTimeBar;
                                        cbStatusValue.TripText = Properties.Resource.BreakerStatusTripText;
                                        cbStatusValue.TimeToTripDescription = channel.Text;
                                        cbStatusValue.TimeToTripUnit = channel.Unit;
                                        cbStatusValue.TimeToTripValue = timeToTripValue;
                                        m_TimeToTripActPercent = timeToTripValue;
                                        // Adapt scale
                                        if (timeToTripValue > m_TimeToTrip100Percent)
                                        {
                                            m_TimeToTrip100Percent = timeToTripValue;
                                        }

                                        cbStatusValue.TimeToTrip100Percent = m_TimeToTrip100Percent;
                                        cbStatusValue.TimeToTripActPercent = m_TimeToTripActPercent;
                                    }
                                }
                            }
                            else
                            {
                                // A time-to-trip channel that is not a Channel clears the adaptive
                                // scale, so it starts again from the next accepted value.
                                m_TimeToTrip100Percent = 0;
                                m_TimeToTripActPercent = 0;
                            }
                        }
                    }
                }
            }
        }

         /// <summary>
         /// Reads the multiplexer entry registered under the display's time-to-trip channel name.
         /// </summary>
         public ChannelValue TimeToTripChannelValue(BreakerCurrentBarDisplay display) => m_ChannelMultiplexer[display.ChannelTimeToTripName] ;
    }
}
