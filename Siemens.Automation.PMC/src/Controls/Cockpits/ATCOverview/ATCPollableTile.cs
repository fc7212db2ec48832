using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview
{
    /// <summary>
    /// Base of the overview's tiles: the panel the tile lays its displays out in, and the tile's
    /// channel updates, checked in and out together.
    /// </summary>
    public abstract class ATCPollableTile : UserControl, IATCPollableTile
    {
        private IATCOnlineChannelUpdate[] m_Updates = new IATCOnlineChannelUpdate[0];

        private bool m_ForceOfflineValue;

        protected ATCPollableTile(FlowDirection flowDirection)
        {
            Panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = flowDirection };
            Controls.Add(Panel);
        }

        protected FlowLayoutPanel Panel { get; private set; }

        public ATCOverviewDisplayControl Display { get; private set; }

        public Device Device { get; private set; }

        public bool IsCheckedIn { get; private set; }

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

        protected void Initialize(ATCOverviewDisplayControl display, Device device, System.Func<IEnumerable<IATCOnlineChannelUpdate>> updates)
        {
            Display = display;
            Device = device;
            // the mappers read the tile's Device and Display, so the updates are made once both are set
            m_Updates = updates().Where(x => x != null).ToArray();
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
    }
}
