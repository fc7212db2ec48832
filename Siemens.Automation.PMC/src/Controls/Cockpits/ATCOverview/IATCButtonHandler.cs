/*
 * Contract for the object behind an overview display's check-in and check-out buttons; Initialize
 * takes the display and device that the other members work on.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview
{
    public interface IATCButtonHandler
    {
        void Initialize(ATCOverviewDisplayControl display, Device device);

        void CheckIn();

        void CheckOut();

        IEnumerable<IRuntimeInfo> GetChannels();

        void UpdateButtonStates();
    }
}
