/*
 * Reads load profiles from a breaker by handing all work to a ReadLoadProfileStrategy bound to
 * this action and to LAST_LOAD_PROFILE_OID_Link. FromOid and IdOfLastOid pass straight through to
 * the strategy's last-read OID and its profile id, so callers set and read the strategy's position
 * through this action. Profiles exposes what the strategy collected.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.LoadProfile;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    public class ReadLoadProfile : MCCBDeviceAction
    {
        #region Instance Variables

        private readonly ReadLoadProfileStrategy m_Strategy;

        #endregion

        public LoadProfiles Profiles
        {
            get { return m_Strategy.Profiles; }
        }

        public uint FromOid
        {
            get { return m_Strategy.LastReadOid; }
            set { m_Strategy.LastReadOid = value; }
        }

        public LoadProfileId IdOfLastOid
        {
            get { return m_Strategy.IdOfLastReadOid; }
            set { m_Strategy.IdOfLastReadOid = value; }
        }

        #region Constructors & Destructor

        public ReadLoadProfile(Device device, string actionText) : base(device, actionText)
        {
            m_Strategy = new ReadLoadProfileStrategy(this, "LAST_LOAD_PROFILE_OID_Link");
        }

        #endregion

        #region Methods

        public override void Execute()
        {
            m_Strategy.Execute();
        }
        #endregion
    }
}
