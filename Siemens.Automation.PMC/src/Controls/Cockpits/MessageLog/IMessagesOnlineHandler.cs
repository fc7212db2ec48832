/*
 * Online message handling: a delegate for new-message events, and an internal contract that reads
 * all events, registers and unregisters handlers, and keeps the last event value and OID as
 * settable state.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public delegate void MessageEventHandler( NewMessageEventArgs e );

    internal interface IMessagesOnlineHandler
    {
        double LastEventValue { get; set; }
        OID LastOID { get; set; }

        IEnumerable<IRuntimeInfo> GetCheckedInChannels();

        void ReadAllEvents();

        void Register(MessageEventHandler handler);

        void Unregister(MessageEventHandler handler);
    }
}
