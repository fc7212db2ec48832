using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    /// <summary>
    /// Cockpit control of a EnergyFlowDisplay: shows the current values of the display's channels.
    /// </summary>
    public class EnergyFlowDisplayControl : ChannelValuesDisplayControl
    {
        public EnergyFlowDisplayControl(EnergyFlowDisplay display, bool configurationMode)
            : base(display, configurationMode, display.DoNotCareOfCommunicationState, display.ChannelDefaultPowerDirection, display.ChannelActualPowerDirection, display.ChannelDasAvailable, display.ChannelDasStatus)
        {
        }
    }
}
