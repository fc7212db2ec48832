using System;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
    /// <summary>
    /// Data of an event telling of a new runtime message.
    /// </summary>
    public class MessageRuntimeChangedEventArgs : EventArgs
    {
        private MessageRuntime messageRuntime;

        public MessageRuntimeChangedEventArgs(MessageRuntime messageRuntime)
        {
            this.messageRuntime = messageRuntime;
        }

        public MessageRuntime MessageRuntime
        {
            get { return messageRuntime; }
        }
    }
}
