using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview
{
    /// <summary>
    /// The channel updates of one tile, checked in and out together.
    /// </summary>
    internal class TileUpdates
    {
        private IATCOnlineChannelUpdate[] m_Updates = new IATCOnlineChannelUpdate[0];

        private bool m_ForceOfflineValue;

        public bool IsCheckedIn { get; private set; }

        public void Set(IEnumerable<IATCOnlineChannelUpdate> updates)
        {
            m_Updates = updates.Where(x => x != null).ToArray();
        }

        public void CheckIn()
        {
            foreach (var update in m_Updates)
            {
                update.CheckIn();
            }
            IsCheckedIn = true;
        }

        public void CheckOut()
        {
            foreach (var update in m_Updates)
            {
                update.CheckOut();
            }
            IsCheckedIn = false;
        }

        public IEnumerable<IRuntimeInfo> GetChannels()
        {
            return m_Updates.SelectMany(x => x.GetCheckedInChannels()).ToList();
        }

        public bool ForceOfflineValue
        {
            get { return m_ForceOfflineValue; }
            set
            {
                m_ForceOfflineValue = value;
                foreach (var update in m_Updates)
                {
                    update.ForceOfflineValue = value;
                }
            }
        }
    }
}
