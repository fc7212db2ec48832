/*
 * Holds one trace entry whose text and severity come lazily from delegates, plus optional
 * callbacks for selection and double-click. Only the creation time is fixed up front.
 */
using System;
using Siemens.Automation.PMC.Annotations;

namespace Siemens.Automation.PMC.Business
{
    public class TraceMessage
    {
        public TraceMessage(Func<String> createMessage, Action selectedAction, Action doubleClickAction, Func<TraceMessageType> messageType)
        {
            // Time is taken as local time when the entry is built, not when its text is produced.
            Time = DateTime.Now;
            m_CreateMessage = createMessage;
            m_SelectedAction = selectedAction;
            m_DoubleClickAction = doubleClickAction;
            m_MessageType = messageType;
        }

        public void OnDoubleClicked()
        {
            // A null callback makes this a no-op.
            if (m_DoubleClickAction != null)
            {
                m_DoubleClickAction();
            }
        }

        public void OnSelected()
        {
            if (m_SelectedAction != null)
            {
                m_SelectedAction();
            }
        }

        public string Message
        {
            get
            {
                // The delegate runs on every read, so the text reflects state at the time it is
                // read.
                return m_CreateMessage();
            }
        }

        [UsedImplicitly]
        public DateTime Time { get; private set; }

        [UsedImplicitly]
        public TraceMessageType Type
        {
            get
            {
                // A null severity delegate gives Information, as with Export's success trace,
                // which passes null here.
                if (m_MessageType != null)
                {
                    return m_MessageType();
                }
                return TraceMessageType.Information;
            }
        }

        private readonly Func<String> m_CreateMessage;
        private readonly Action m_SelectedAction;
        private readonly Action m_DoubleClickAction;
        private readonly Func<TraceMessageType> m_MessageType;
    }
}
