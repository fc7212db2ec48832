/*
 * Two sender-plus-args callbacks, one for a new message and one for the most significant message.
 */
using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface IMessageProxyListener
    {
        void OnNewMessage(object o, MessageRuntimeChangedEventArgs message);
        void OnNewMostSignificantMessage(object o, MessageRuntimeChangedEventArgs message);
    }
}
