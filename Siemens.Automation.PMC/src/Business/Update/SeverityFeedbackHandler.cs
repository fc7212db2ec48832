/*
 * Filters trace messages and feedback dialogs through a fixed severity threshold before passing
 * them to the static FeedbackHandler. Tracing can be switched off completely. Dialogs appear only
 * when the handler was created for synchronous runs.
 */
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Update
{
    public class SeverityFeedbackHandler
    {
        /// <summary>
        /// Threshold: a call passes only when its severity compares less than or equal to this
        /// value.
        /// </summary>
        private readonly Severity m_Severity;
        /// <summary>
        /// When false, Show never displays a dialog and answers Cancel instead.
        /// </summary>
        private readonly Boolean m_RunsInSync;
        /// <summary>
        /// Affects only the Trace overloads; Show ignores it.
        /// </summary>
        private readonly Boolean m_IsTraceEnabled;

        public SeverityFeedbackHandler(Severity severity, Boolean runsInSync, Boolean isTraceEnabled = true)
        {
            m_RunsInSync = runsInSync;
            m_IsTraceEnabled = isTraceEnabled;
            m_Severity = severity;
        }

        public void Trace(Severity severity, Func<string> createMessage, Func<TraceMessageType> messageType = null)
        {
            if (m_IsTraceEnabled && severity <= m_Severity)
            {
                FeedbackHandler.Trace(createMessage, messageType);
            }
        }

        /// <summary>
        /// Same filter as the overload above, but it also forwards the actions to run when the
        /// entry is selected or double-clicked.
        /// </summary>
        public void Trace(Severity severity, Func<string> createMessage, Action selectedAction, Action doubleClickAction,
            Func<TraceMessageType> messageType = null)
        {
            if (m_IsTraceEnabled && severity <= m_Severity)
            {
                FeedbackHandler.Trace(createMessage, selectedAction, doubleClickAction, messageType);
            }
        }

        public DialogResult Show(Severity severity, string message,
            string details = "",
            PmcFeedbackBoxButton buttons = PmcFeedbackBoxButton.OK,
            PmcFeedbackBoxIcon icon = PmcFeedbackBoxIcon.Warning,
            PmcFeedbackBoxAcceptButton acceptButton = PmcFeedbackBoxAcceptButton.OK,
            DialogId dialogId = default(DialogId))
        {
            // Checks the severity and the sync flag, but not the trace flag. A filtered-out or
            // asynchronous call returns Cancel, so a caller cannot tell it apart from a user who
            // pressed Cancel.
            if (severity <= m_Severity && m_RunsInSync)
            {
                return FeedbackHandler.Show(message, details,
                    buttons, icon, acceptButton, dialogId);
            }

            return DialogResult.Cancel;
        }
    }
}
