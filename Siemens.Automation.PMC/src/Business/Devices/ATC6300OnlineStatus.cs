/*
 * Builds the online status for an ATC6300 device on the two-line base, then replaces the
 * controller-general status with an ATC6300-specific one once the base constructor has run.
 */
using Siemens.Automation.PMC.Business.Devices.ATC6300;
using Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class ATC6300OnlineStatus : TwoLineAtcOnlineStatus
    {
        #region Constructors

        public ATC6300OnlineStatus(Device device) : base(device)
        {
            m_ControllerGeneral = new Atc6300ControllerGeneralOnlineStatus(device);
        }

        #endregion
    }
}
