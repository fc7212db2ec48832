using System.Collections.Generic;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.OnlineChannelUpdates
{
    public interface IATCOnlineChannelUpdate
    {
        /// <summary>
        /// Subscribes to updates necessary for dynamic tile state
        /// </summary>
        void CheckIn();
        
        /// <summary>
        /// Unsubscibes from updates
        /// </summary>
        void CheckOut();

        /// <summary>
        /// Lists the channels the updater is subscribed to between CheckIn and CheckOut.
        /// </summary>
        IEnumerable<IRuntimeInfo> GetCheckedInChannels();

        /// <summary>
        /// When set, the displays show their offline value instead of live data.
        /// </summary>
        bool ForceOfflineValue { get; set; }
    }
}
