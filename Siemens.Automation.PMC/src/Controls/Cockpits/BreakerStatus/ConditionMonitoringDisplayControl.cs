using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    /// <summary>
    /// Cockpit control of a ConditionMonitoringDisplay: shows the current values of the display's channels.
    /// </summary>
    public class ConditionMonitoringDisplayControl : ChannelValuesDisplayControl
    {
        public ConditionMonitoringDisplayControl(ConditionMonitoringDisplay display, bool configurationMode)
            : base(display, configurationMode, display.DoNotCareOfCommunicationState, display.ChannelBreakerHealthIndicator, display.ChannelBreakerRemainingLifeTime)
        {
        }
    }
}
