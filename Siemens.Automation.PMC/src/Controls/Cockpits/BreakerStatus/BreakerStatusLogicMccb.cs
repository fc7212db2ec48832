/*
 * Status logic for MCCB devices: it reads a breaker state code from one bit field of the status
 * channel and adds the matching status flag to the status built so far.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    using Siemens.Automation.PMC.Business.Devices.MCCB;
    using Siemens.Automation.PMC.Business.Properties;
    using System;
    public class BreakerStatusLogicMccb : BreakerStatusLogic
    {
        public BreakerStatusLogicMccb()
        { }

        /// <summary>
        /// Returns the incoming status when the device is not an MCCBDevice or the status channel
        /// is not a compound element; otherwise it maps the bit field value of the current channel
        /// value.
        /// </summary>
        protected override CBStatus GetBreakerStatusCB(Siemens.Automation.PMC.Business.Properties.Cockpits.IBreakerStatus display, ChannelValue valueArguments_StatusCB, CBStatus value)
        {
            MCCBDevice deviceMccb = m_Device as MCCBDevice;

            if (deviceMccb != null)
            {
                ICompoundElement element = display.ChannelStatusCB as ICompoundElement;

                if (element != null)
                {
                    return MapBreakerStatus(Convert.ToUInt16(element.GetBitCrumbValue(valueArguments_StatusCB.CurrentValue.Value)), value);
                }
            }

            return value;
        }

        /// <summary>
        /// A status already marked not ready is returned unchanged. Codes 0 to 3 add not ready,
        /// opened, closed or tripped, so code 3 adds StatusTripped to the existing flags. Any other
        /// code leaves the status as it was.
        /// </summary>
        protected override CBStatus MapBreakerStatus(UInt16 channelValue, CBStatus value)
        {
            if (value.HasFlag(CBStatus.StatusNotReady))
            {
                return value;
            }

            switch (channelValue)
            {
                case 0: { value |= CBStatus.StatusNotReady; break; }
                case 1: { value |= CBStatus.StatusOpened; break; }
                case 2: { value |= CBStatus.StatusClosed; break; }
                case 3: { value |= CBStatus.StatusTripped; break; }
            }

            return value;
        }
    }
}
