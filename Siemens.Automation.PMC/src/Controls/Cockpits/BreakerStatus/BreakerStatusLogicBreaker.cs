/*
 * Breaker-device version of the status logic. Open registers six extra status bit channels and
 * caches their element definitions. GetBreakerStatus reports offline on any communication fault or
 * any missing channel value. Otherwise it derives the not-ready-to-open and not-ready-to-close
 * flags from the bits and combines them with the base status. The overrides change how the frame
 * position, the breaker state bits and the trip-unit messages are turned into CBStatus flags.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    using System;
    using System.Linq;

    using Business;
    using Business.Devices;
    using Business.Properties;
    using Business.Properties.Cockpits;

    public class BreakerStatusLogicBreaker : BreakerStatusLogic
    {
        /// <summary>
        /// Bit-field paths inside the device's status data; each names one status bit that is read
        /// through its bit crumb.
        /// </summary>
        private const string LOCAL_MODE = "STATUS_GLOBAL_1_DLOG/STATUS_GLOBAL_1_DLOG_BITFIELD_STATUS_GLOBAL_1_DLOG_LOCAL_REMOTE";
        private const string VOLTAGE_PRESENT = "STATUS_FLAGS_1_DLOG/STATUS_FLAGS_1_DLOG_BITFIELD_STATUS_FLAGS_1_DLOG_SUPPLY_FROM_VAUX";
        private const string OPEN_CLOSE_DISABLED = "UnitConfigurationChannel_OpenCloseDisabled";
        private const string CB_CONNECTED = "STATUS_GLOBAL_1_DLOG/STATUS_GLOBAL_1_DLOG_BITFIELD_STATUS_GLOBAL_1_DLOG_CB_ISOLATED_CB_CONNECTED";
        private const string IN_TEST_POS = "STATUS_GLOBAL_1_DLOG/STATUS_GLOBAL_1_DLOG_BITFIELD_STATUS_GLOBAL_1_DLOG_CB_IN_TEST";
        private const string TRIP_COMMAND_FAILED = "STATUS_GLOBAL_1_DLOG/STATUS_GLOBAL_1_DLOG_BITFIELD_STATUS_GLOBAL_1_DLOG_TRIP_COMMAND_FAILED";

        /// <summary>
        /// Cached definitions used to extract each bit from its channel's value; they are looked up
        /// once in Open.
        /// </summary>
        private ICompoundElement m_LocalMode;
        private ICompoundElement m_VoltagePresent;
        private ICompoundElement m_OpenCloseDisabled;
        private ICompoundElement m_CBConnected;
        private ICompoundElement m_InTestPos;
        private ICompoundElement m_TripCommandFailed;

        public override void Open(Device device, IBreakerStatus display)
        {
            base.Open(device, display);

            m_ChannelMultiplexer.AddChannel(LOCAL_MODE, device, display.DoNotCareOfCommunicationState);
            // Each channel is registered and its element definition is fetched right after, using
            // the same path.
            m_LocalMode = m_Device.ParameterSetChannels.Get<ICompoundElement>(LOCAL_MODE);

            m_ChannelMultiplexer.AddChannel(VOLTAGE_PRESENT, device, display.DoNotCareOfCommunicationState);
            m_VoltagePresent = m_Device.ParameterSetChannels.Get<ICompoundElement>(VOLTAGE_PRESENT);

            m_ChannelMultiplexer.AddChannel(OPEN_CLOSE_DISABLED, device, display.DoNotCareOfCommunicationState);
            m_OpenCloseDisabled = m_Device.ParameterSetChannels.Get<ICompoundElement>(OPEN_CLOSE_DISABLED);

            m_ChannelMultiplexer.AddChannel(CB_CONNECTED, device, display.DoNotCareOfCommunicationState);
            m_CBConnected = m_Device.ParameterSetChannels.Get<ICompoundElement>(CB_CONNECTED);

            m_ChannelMultiplexer.AddChannel(IN_TEST_POS, device, display.DoNotCareOfCommunicationState);
            m_InTestPos = m_Device.ParameterSetChannels.Get<ICompoundElement>(IN_TEST_POS);

            m_ChannelMultiplexer.AddChannel(TRIP_COMMAND_FAILED, device, display.DoNotCareOfCommunicationState);
            m_TripCommandFailed = m_Device.ParameterSetChannels.Get<ICompoundElement>(TRIP_COMMAND_FAILED);
        }

        /// <summary>
        /// If the availability channel has a value whose lowest bit is clear, the flags are
        /// returned without any position flag. A missing availability value does not block the
        /// check. A position crumb of 0 adds PositionDisconnected and any other value adds
        /// PositionConnected. A missing position channel or value adds PositionNotAvailable.
        /// </summary>
        protected override CBStatus GetBreakerPositionInFrame(IBreakerStatus display, ChannelValue valueArguments_PositionInFrameIsAvailable, ChannelValue valueArguments_PositionInFrame, CBStatus value)
        {
            if (valueArguments_PositionInFrameIsAvailable != null)
            {
                if (valueArguments_PositionInFrameIsAvailable.CurrentValue.HasValue)
                {
                    if (((uint)valueArguments_PositionInFrameIsAvailable.CurrentValue.Value & 0x0001) != 0x0001)
                    {
                        return value;
                    }
                }
            }

            if (valueArguments_PositionInFrame != null)
            {
                if (valueArguments_PositionInFrame.CurrentValue.HasValue)
                {
                    if (Convert.ToUInt16(((ICompoundElement)display.ChannelPositionInFrame).GetBitCrumbValue(valueArguments_PositionInFrame.CurrentValue.Value)) == 0x0000)
                    {
                        value |= CBStatus.PositionDisconnected;
                    }
                    else
                    {
                        value |= CBStatus.PositionConnected;
                    }
                }
                else
                {
                    value |= CBStatus.PositionNotAvailable;
                }
            }
            else
            {
                value |= CBStatus.PositionNotAvailable;
            }

            return value;
        }

        internal override CBStatus GetBreakerStatus(IBreakerStatus display)
        {
            var localMode = m_ChannelMultiplexer[LOCAL_MODE];
            var voltagePresent = m_ChannelMultiplexer[VOLTAGE_PRESENT];
            var openCloseDisabled = m_ChannelMultiplexer[OPEN_CLOSE_DISABLED];
            var cbConnected = m_ChannelMultiplexer[CB_CONNECTED];
            var inTestPos = m_ChannelMultiplexer[IN_TEST_POS];
            var tripCommandFailed = m_ChannelMultiplexer[TRIP_COMMAND_FAILED];

            // A communication fault on any channel registered in this multiplexer marks the whole
            // breaker offline before any bit is read.
            if (m_ChannelMultiplexer.Values().Any(x => x != null && x.DataTransfer == DataTransfer.CommunicationFault))
            {
                return CBStatus.CBStatusOffline;
            }

            // Every one of the six channels must be defined and hold a value, because the bit
            // reads below use CurrentValue.Value directly.
            if (!ChannelIsDefinedAndHasValue(LOCAL_MODE, localMode) ||
                !ChannelIsDefinedAndHasValue(VOLTAGE_PRESENT, voltagePresent) ||
                !ChannelIsDefinedAndHasValue(OPEN_CLOSE_DISABLED, openCloseDisabled) ||
                !ChannelIsDefinedAndHasValue(CB_CONNECTED, cbConnected) ||
                !ChannelIsDefinedAndHasValue(IN_TEST_POS, inTestPos) ||
                !ChannelIsDefinedAndHasValue(TRIP_COMMAND_FAILED, tripCommandFailed))
            {
                return CBStatus.CBStatusOffline;
            }

            // Without a local-mode definition the breaker is reported offline.
            if ( m_LocalMode == null )
                return CBStatus.CBStatusOffline;

            var value = CBStatus.StatusEmpty;

            // The breaker is not ready to open remotely in three cases: the voltage bit is 0, the
            // open/close-disabled bit is 1, or both the connected bit and the test-position bit
            // are 0. For example, connected 0 with test 1 does not set the flag on its own.
            if ( Convert.ToUInt16( m_VoltagePresent.GetBitCrumbValue( voltagePresent.CurrentValue.Value ) ) == 0 ||
                 Convert.ToUInt16( m_OpenCloseDisabled.GetBitCrumbValue( openCloseDisabled.CurrentValue.Value ) ) == 1 ||
                 (Convert.ToUInt16( m_CBConnected.GetBitCrumbValue( cbConnected.CurrentValue.Value ) ) == 0 &&
                  Convert.ToUInt16( m_InTestPos.GetBitCrumbValue( inTestPos.CurrentValue.Value ) ) == 0) )
            {
                value |= CBStatus.NotReadyToRemoteOpen;
            }

            // A failed trip command only blocks remote closing.
            if ( Convert.ToUInt16( m_TripCommandFailed.GetBitCrumbValue( tripCommandFailed.CurrentValue.Value ) ) == 1 )
            {
                value |= CBStatus.NotReadyToRemoteClose;
            }

            // These flags are OR-ed onto the status computed by the base class.
            return value | base.GetBreakerStatus(display);
        }

        protected override CBStatus GetBreakerStatusCB(IBreakerStatus display, ChannelValue valueArguments_StatusCB, CBStatus value)
        {
            // Devices that are not BreakerDevice keep the flags passed in.
            if (m_Device is BreakerDevice == false)
                return value;

            var compoundElement = display.ChannelStatusCB as ICompoundElement;

            // If the status channel is not a compound element, the flags are returned unchanged.
            return compoundElement != null ?
                MapBreakerStatus( Convert.ToUInt16(compoundElement.GetBitCrumbValue(valueArguments_StatusCB.CurrentValue.Value)), value ) :
                value;   
        }

        /// <summary>
        /// Once StatusNotReady is set, the flags come back unchanged. Otherwise the state bits are
        /// checked in order: NotReady, then Closed, then Opened, so only one of those three state
        /// flags is added. Tripped and InTest are added on their own.
        /// </summary>
        protected override CBStatus MapBreakerStatus(ushort channelValue, CBStatus value)
        {
            if ( value.HasFlag( CBStatus.StatusNotReady ) )
                return value;

            if ((channelValue & (int)StatusCB.NotReady) != 0)
            {
                value |= CBStatus.StatusNotReady;
            }
            else
            {
                if ((channelValue & (int)StatusCB.Closed) != 0)
                {
                    value |= CBStatus.StatusClosed;
                }
                else
                {
                    if ((channelValue & (int)StatusCB.Opened) != 0)
                    {
                        value |= CBStatus.StatusOpened;
                    }
                }
            }

            if ( (channelValue & (int)StatusCB.Tripped) != 0 )
            {
                value |= CBStatus.StatusTripped;
            }

            if ( (channelValue & (int)StatusCB.InTest) != 0 )
            {
                value |= CBStatus.PositionTest;
            }

            // Position flags are only rewritten when connected or disconnected is already set.
            // Over a USB logical id, all position flags are replaced by the unknown and drawing
            // flags. Otherwise, an Isolated bit replaces them with not-available plus
            // ConnectedViaTD.
            if (( value & CBStatus.PositionConnected ) == CBStatus.PositionConnected || ( value & CBStatus.PositionDisconnected ) == CBStatus.PositionDisconnected )
            {
                if ( m_Device.Handle.Communication.DeviceInterface == DeviceInterface.UsbLogicalId )
                {
                    value &= ~(CBStatus.PositionConnected | CBStatus.PositionDisconnected | CBStatus.PositionTest | CBStatus.PositionNotAvailable);

                    value |= CBStatus.PositionUnknown3WL10;

                    value |= CBStatus.PositionDrawAs3VL;
                }
                else
                if ( ( channelValue & (int)StatusCB.Isolated ) != 0 )
                {
                    value &= ~(CBStatus.PositionConnected | CBStatus.PositionDisconnected | CBStatus.PositionTest | CBStatus.PositionNotAvailable);

                    value &= ~CBStatus.PositionDrawAs3VL;

                    value &= ~CBStatus.PositionUnknown3WL10;

                    value |= CBStatus.PositionNotAvailable;

                    value |= CBStatus.ConnectedViaTD;
                }
            }
            else
            if (( value & CBStatus.StatusClosed ) == CBStatus.StatusClosed ||
                ( value & CBStatus.StatusOpened ) == CBStatus.StatusOpened)
            {
                value |= CBStatus.PositionDrawAs3VL;
            }

            return value;
        }

        /// <summary>
        /// A trip message wins over a warning, because the method returns after the first one
        /// found. Each message needs ValidData, and its raw bytes are reversed before the bit crumb
        /// is taken, so the crumb is read from the bytes in reverse order. For example, raw bytes
        /// {0x01, 0x00} are passed as {0x00, 0x01}.
        /// </summary>
        protected override CBStatus GetBreakerMessages(IBreakerStatus display, 
            ChannelValue valueArguments_Setpoints,
            ChannelValue valueArguments_WarningTripUnit, 
            ChannelValue valueArguments_TripTripUnit, 
            CBStatus value)
        {
            var compoundElement = display.ChannelTripTripUnit as ICompoundElement;

            if (compoundElement != null && valueArguments_TripTripUnit.DataTransfer == DataTransfer.ValidData &&
                compoundElement.GetBitCrumbValue(valueArguments_TripTripUnit.RawValue.Reverse().ToArray()) > 0.0)
            {
                value |= CBStatus.MessageTripped;
                return value;
            }

            compoundElement = display.ChannelWarningTripUnit as ICompoundElement;

            if (compoundElement != null && valueArguments_WarningTripUnit.DataTransfer == DataTransfer.ValidData &&
                compoundElement.GetBitCrumbValue(valueArguments_WarningTripUnit.RawValue.Reverse().ToArray()) > 0.0)
            {
                value |= CBStatus.MessageWarningOrSetpoint;
                return value;
            }

            return value;
        }
    }
}
