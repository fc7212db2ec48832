using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    /// <summary>
    /// Handler for the 3WL10 and 3VA27: a change of the last event time stamp, which the 3WL10
    /// ReadMessageLog starts its event log read from, signals new log entries.
    /// </summary>
    internal class Breaker3WL10MessageOnlineHandler : MessageOnlineHandler
    {
        internal Breaker3WL10MessageOnlineHandler(DisplayControl displayControl, Device device)
            : base(displayControl, device, "LastEventTimeStamp")
        {
        }
    }
}
