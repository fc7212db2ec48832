using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.Cockpits;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    /// <summary>
    /// Motor operator (SEO) channels of an MCCB, looked up by name in the device's parameter set
    /// channels each time they are read.
    /// </summary>
    public class SeoStatus : ISeoStatus
    {
        private readonly MCCBDevice m_Mccb;

        public SeoStatus(MCCBDevice mccb)
        {
            m_Mccb = mccb;
        }

        public MCCBDevice Mccb
        {
            get { return m_Mccb; }
        }

        public IEnumerable<ICockpitValueInfo> GetAllChannels()
        {
            yield return SpringTurnOnLoadedValue;
            yield return SpringTurnOffLoadedValue;
            yield return SeoOperatingModeValue;
            yield return SeoTripModeValue;
            yield return SeoErrorStateValue;
            yield return IsWaitingForAcknowledgeValue;
        }

        public IEnumerable<string> GetAllChannelNames()
        {
            yield return SpringTurnOnLoadedName;
            yield return SpringTurnOffLoadedName;
            yield return SeoOperatingModeName;
            yield return SeoTripModeName;
            yield return SeoErrorStateName;
            yield return IsWaitingForAcknowledgeName;
        }

        public ICockpitValueInfo SpringTurnOnLoadedValue
        {
            get { return m_Mccb.ParameterSetChannels.Get<ICockpitValueInfo>(SpringTurnOnLoadedName); }
        }

        public ICockpitValueInfo SpringTurnOffLoadedValue
        {
            get { return m_Mccb.ParameterSetChannels.Get<ICockpitValueInfo>(SpringTurnOffLoadedName); }
        }

        public ICockpitValueInfo SeoOperatingModeValue
        {
            get { return m_Mccb.ParameterSetChannels.Get<ICockpitValueInfo>(SeoOperatingModeName); }
        }

        public ICockpitValueInfo SeoTripModeValue
        {
            get { return m_Mccb.ParameterSetChannels.Get<ICockpitValueInfo>(SeoTripModeName); }
        }

        public ICockpitValueInfo SeoErrorStateValue
        {
            get { return m_Mccb.ParameterSetChannels.Get<ICockpitValueInfo>(SeoErrorStateName); }
        }

        public ICockpitValueInfo IsWaitingForAcknowledgeValue
        {
            get { return m_Mccb.ParameterSetChannels.Get<ICockpitValueInfo>(IsWaitingForAcknowledgeName); }
        }

        public string SpringTurnOnLoadedName
        {
            get { return "SpringTurnOnLoaded"; }
        }

        public string SpringTurnOffLoadedName
        {
            get { return "SpringTurnOffLoaded"; }
        }

        public string SeoOperatingModeName
        {
            get { return "SeoOperatingMode"; }
        }

        public string SeoTripModeName
        {
            get { return "SeoTripMode"; }
        }

        public string SeoErrorStateName
        {
            get { return "SeoErrorState"; }
        }

        public string IsWaitingForAcknowledgeName
        {
            get { return "IsWaitingForAcknowledge"; }
        }

        /// <summary>
        /// The drop-downs are the ones the mode channels themselves carry.
        /// </summary>
        public DropDownCollection SeoOperatingModeDropDownCollection
        {
            get { return m_Mccb.ParameterSetChannels.Get<IChannel>(SeoOperatingModeName).DropDownCollection; }
        }

        public DropDownCollection SeoTripModeDropDownCollection
        {
            get { return m_Mccb.ParameterSetChannels.Get<IChannel>(SeoTripModeName).DropDownCollection; }
        }
    }
}
