using Siemens.Automation.PMC.Business.LoadProfile;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
    /// <summary>
    /// Action to read the load profile
    /// </summary>
    public class ReadLoadProfile : PAC2200DeviceAction
    {
        /// <summary>
        /// All reading state lives in the strategy; the properties below only forward to it.
        /// </summary>
        readonly ReadLoadProfileStrategy m_Strategy;
        public LoadProfiles Profiles { get { return m_Strategy.Profiles; } }

        /// <summary>
        /// Writing FromOid before Execute sets the OID the strategy treats as last read.
        /// </summary>
        public uint FromOid   { 
            get { return m_Strategy.LastReadOid; }
            set { m_Strategy.LastReadOid = value; }
        }

        public LoadProfileId IdOfLastOid {
            get { return m_Strategy.IdOfLastReadOid; }
            set { m_Strategy.IdOfLastReadOid = value; }
        }

        public ReadLoadProfile(Device device, string actionText)
            : base(device, actionText)
        {
            m_Strategy = new ReadLoadProfileStrategy(this, "Counter/Internal/load profil counter");
        }

        public override void Execute()
        {
            m_Strategy.Execute();
        }
    }
}
