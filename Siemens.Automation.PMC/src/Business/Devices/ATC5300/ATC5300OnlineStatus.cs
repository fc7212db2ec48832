/*
 * Two-line ATC online status for the ATC5300 that sets the inherited controller-general part to
 * the ATC5300 mode reader once the base constructor has run.
 */
using Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus;

namespace Siemens.Automation.PMC.Business.Devices.ATC5300
{
    public class Atc5300OnlineStatus : TwoLineAtcOnlineStatus
    {
        public Atc5300OnlineStatus(Device device) : base(device)
        {
            m_ControllerGeneral = new Atc5300ControllerGeneralOnlineStatus(device);
        }
    }
}
