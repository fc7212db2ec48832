using System;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
    /// <summary>
    /// Data of a MessageChanged event: the message event that changed.
    /// </summary>
    public class MessageChangedEventArgs : EventArgs
    {
        private MessageEvent message;

        public MessageChangedEventArgs(MessageEvent message)
        {
            this.message = message;
        }

        public MessageEvent Message
        {
            get { return message; }
        }
    }
}
