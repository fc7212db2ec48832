/*
 * Computes the current limit shown on a breaker current bar from the active protection parameter
 * set. Open registers the nominal current channel with the inherited channel multiplexer and
 * clears the limit-enabled flag when the device carries a given tag. GetCurrentLimit reads that
 * multiplexed nominal current, picks parameter set A or B from a status bit, and GetLimit fills
 * the status value's description, unit, quality and value from the chosen setting.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.Cockpits;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public class BreakerCurrentBarLogicBreaker : BreakerCurrentBarLogic
    {
        public override void Open(Device device, IBreakerStatus idisplay)
        {
            base.Open(device, idisplay);

            BreakerStatusBreakerCurrentBarDisplay statusDisplay = idisplay as BreakerStatusBreakerCurrentBarDisplay;
            if (statusDisplay != null)
            {
                BreakerCurrentBarDisplay barDisplay = statusDisplay.Display;
                // Registering the nominal current channel here is what lets GetCurrentLimit later
                // find it by name in the multiplexer; it happens only for the breaker bar display
                // type.
                m_ChannelMultiplexer.AddChannel(barDisplay.ChannelNominalCurrentName, device, idisplay.DoNotCareOfCommunicationState);
            }

            // The limit stays enabled unless the device's tags include "RATEDPLUG_LOFF".
            this.m_LimitIsEnabled = !device.Tags.Contains("RATEDPLUG_LOFF");
        }

        protected override void GetCurrentLimit(BreakerCurrentBarDisplay display, ChannelValue paraIrBChannelValue, CBStatusValue cbStatusValue, ChannelValue paraIrAChannelValue, ChannelValue activeParaSetChannelValue)
        {
            ChannelValue nominalCurrent = m_ChannelMultiplexer[display.ChannelNominalCurrentName];

            bool useParameterSetA = true;

            // Bit value 32 of the first raw byte selects set B; a missing value or missing raw
            // data falls back to set A. For example, 0x21 & 32 = 32 picks B, while 0x01 & 32 = 0
            // keeps A.
            if (activeParaSetChannelValue != null && activeParaSetChannelValue.RawValue != null && (activeParaSetChannelValue.RawValue[0] & 32) > 0)
            {
                useParameterSetA = false;
            }

            if (useParameterSetA)
            {
                this.GetLimit(cbStatusValue, paraIrAChannelValue, display.ChannelParaIrAName, nominalCurrent);
            }
            else
            {
                this.GetLimit(cbStatusValue, paraIrBChannelValue, display.ChannelParaIrBName, nominalCurrent);
            }
        }

        /// <summary>
        /// The setting argument holds whichever of set A or set B the caller chose, despite its
        /// name.
        /// </summary>
        private void GetLimit(CBStatusValue cbStatusValue, ChannelValue paraIrAChannelValue, string paraIrName, ChannelValue nominalCurrent)
        {
            IChannel iChannel = m_Device.ParameterSetChannels.Get<IChannel>(paraIrName);
            if (iChannel != null)
            {
                cbStatusValue.LimitDescription = iChannel.Text;
            }

            // The description is set whenever the channel exists, but unit, quality and value only
            // when the setting has a current value.
            if (paraIrAChannelValue != null && paraIrAChannelValue.CurrentValue.HasValue)
            {
                if (iChannel != null)
                {
                    cbStatusValue.LimitUnit = iChannel.Unit;
                }

                cbStatusValue.LimitQuality = paraIrAChannelValue.DataTransfer;

                if (nominalCurrent != null && nominalCurrent.CurrentValue.HasValue)
                {
                    // The limit is the setting times the nominal current, with any fraction
                    // dropped by the cast; e.g. 0.85 and 630 give 535.5, stored as 535.
                    cbStatusValue.LimitValue = (long)(paraIrAChannelValue.CurrentValue.Value * nominalCurrent.CurrentValue.Value);
                }
            }
        }
    }
}
