/*
 * Builds the online status for an ATC6500 device on the two-line-with-TB base, reusing the ATC6300
 * controller-general status object in place of whatever the base constructor set.
 */
using Siemens.Automation.PMC.Business.Devices.ATC6300;
using Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class ATC6500OnlineStatus : TwoLineWithTBAtcOnlineStatus
    {
       #region Constructors

        public ATC6500OnlineStatus(Device device) : base(device)
        {
            m_ControllerGeneral = new Atc6300ControllerGeneralOnlineStatus(device);
        }

        #endregion
    }
}
