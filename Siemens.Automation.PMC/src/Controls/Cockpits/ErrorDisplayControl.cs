using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// Cockpit control of a ErrorDisplay: shows the current values of the display's channels.
    /// </summary>
    public class ErrorDisplayControl : ChannelValuesDisplayControl
    {
        public ErrorDisplayControl(ErrorDisplay display, bool configurationMode)
            : base(display, configurationMode, display.DoNotCareOfCommunicationState, display.ChannelErrors)
        {
        }
    }
}
