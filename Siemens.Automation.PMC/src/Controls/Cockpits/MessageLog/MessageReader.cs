/*
 * Chooses the online handler for a device by its type ID and seeds it with the entries already
 * loaded. The checks run in order and the first match wins. Several device families share
 * MessageOnlineHandler and differ only in the channel name it watches, while others get their own
 * handler classes. A type that matches no branch gets null, so callers must handle having no
 * online updates.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    static class MessageReader
    {
        internal static IMessagesOnlineHandler GetHandler(DisplayControl displayControl, Device device, IMessageLogEntries entries)
        {
            // Each branch sets MessageLogEntries through the object initializer, so a handler
            // starts with the caller's list. MessageOnlineHandler then skips the full read when
            // that list is non-empty.
            if (device.Handle.TypeId == TypeId.PAC4200)
            {
                return new MessageOnlineHandler(displayControl, device, "Counter/Internal/event counter")
                {
                    MessageLogEntries = entries
                };
            }

            if (device.Handle.TypeId == TypeId.PAC5100 || device.Handle.TypeId == TypeId.PAC5200)
            {
                return new PAC5200MessageOnlineHandler(displayControl, device)
                {
                    MessageLogEntries = entries
                };
            }

            // IsBds() tests a group of type IDs at once; because it comes before the later
            // equality checks, a type it matches never reaches them.
            if (device.Handle.TypeId.IsBds())
            {
                return new MessageOnlineHandler(displayControl, device, "LAST_EVENT_LOG_OID")
                {
                    MessageLogEntries = entries
                };
            }

            if (device.Handle.TypeId == TypeId.UDC)
            {
                return new UDCMessageOnlineHandler(displayControl, device, "LastMessagesOid")
                {
                    MessageLogEntries = entries
                };
            }

            if (device.Handle.TypeId == TypeId.Sentron3VA)
            {
                return new MessageOnlineHandler(displayControl, device, "LAST_EVENT_LOG_OID_Link")
                {
                    MessageLogEntries = entries
                };
            }

            if (device.Handle.TypeId == TypeId.Sentron3VL || device.Handle.TypeId == TypeId.Sentron3WL || device.Handle.TypeId == TypeId.Sentron3WT)
            {
                return new BreakerMessageOnlineHandler(displayControl, device)
                {
                    MessageLogEntries = entries
                };
            }

            if (device.Handle.TypeId == TypeId.Sentron3WA)
            {
                return new Breaker3WAMessageOnlineHandler(displayControl, device)
                {
                    MessageLogEntries = entries
                };
            }

            if (device.Handle.TypeId == TypeId.ATC5300)
            {
                return new ATC5300MessageOnlineHandler(displayControl, device)
                {
                    MessageLogEntries = entries
                };
            }

            // Every type accepted by IsATC6x00ATL() shares the ATC6300 handler with its 30-second
            // offline rule.
            if (device.Handle.TypeId.IsATC6x00ATL())
            {
                return new ATC6300MessageOnlineHandler(displayControl, device)
                {
                    MessageLogEntries = entries
                };
            }

            if (device.Handle.TypeId == TypeId.Sentron3WL10 || device.Handle.TypeId == TypeId.Sentron3VA27)
            {
                return new Breaker3WL10MessageOnlineHandler(displayControl, device)
                {
                    MessageLogEntries = entries
                };
            }

            // These five types share one channel name for the generic handler.
            if (device.Handle.TypeId == TypeId.CDC || device.Handle.TypeId == TypeId.AUXCOM || device.Handle.TypeId == TypeId.MCBAFDDEM || device.Handle.TypeId == TypeId.SMARTFUSE || device.Handle.TypeId == TypeId.MCBEM)
            {
                return new MessageOnlineHandler(displayControl, device, "LAST_OID_MESSAGE_LOG")
                {
                    MessageLogEntries = entries
                };
            }

            // Null means the device type gets no online message updates.
            return null;
        }
    }
}
