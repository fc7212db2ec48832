using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    /// <summary>
    /// Handler for the 3WA: the trip log OID channel the 3WA ReadMessageLog reads its record count
    /// from signals new log entries.
    /// </summary>
    internal class Breaker3WAMessageOnlineHandler : MessageOnlineHandler
    {
        internal Breaker3WAMessageOnlineHandler(DisplayControl displayControl, Device device)
            : base(displayControl, device, "Etu_BREAKER_TRIP_LOG_OID")
        {
        }
    }
}
