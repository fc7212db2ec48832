/*
 * Security logic that reacts to runtime start and stop and lists its checked-in channels.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    public interface ISecurityLogic
    {
        void RuntimeModeChanged(bool running);

        IEnumerable<IRuntimeInfo> GetCheckedInChannels();
    }
}
