/*
 * Turns a device message, delivered as 16-bit register values, into a message-log entry. The
 * constructor decodes the registers to text and splits it at the second semicolon into a timestamp
 * and a body. It takes a four-character event code from the body and has the handler validate it;
 * any exception is logged and leaves IsValid false. The shown text is built on each read through
 * the handler, which may supply a format string filled with an alarm id and description taken from
 * the body.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    [DebuggerDisplay("ID = {m_OID} DateTime = {m_DateTime}")]
    public class ATC6x00Message : IMessageLogEntry
    {
        /// <summary>
        /// The pattern itself contains one semicolon, so the timestamp ends at the message's second
        /// semicolon.
        /// </summary>
        const string DATETIME_PATTERN = "yyyy/MM/dd;HH:mm:ss";

        private readonly DateTime m_DateTime;
        private OID m_OID;
        private readonly string m_UnparsedMessage;
        private readonly string m_Message;
        private int m_LastIndexOfSemicolon;
        private IATC6x00MessageHandler m_MessageHandler;

        public bool IsValid { get; private set; }

        public string EventCode { get; private set; }

        public string UnparsedMessage { get { return m_UnparsedMessage; } }

        string IMessageLogEntry.Category
        {
            get { return ""; }
        }

        public int EventID { get; }


        DateTime IMessageLogEntry.DateTime
        {
            get { return TimeZoneInfo.ConvertTime(m_DateTime, TimeZoneInfo.Utc, TimeZoneInfo); }
        }

        DateTimeState IMessageLogEntry.DateTimeState
        {
            get { return DateTimeState.Valid; }
        }

        public TimeZoneInfo TimeZoneInfo
        {
            get { return TimeZoneInfo.Utc; }
        }

        public PropertyGridProperties Details
        {
            get { return null; }
        }

        OID IMessageLogEntry.OID { get { return m_OID; } }

        string IMessageLogEntry.Text { get { return GetText(); } }

        MessageLogType IMessageLogEntry.Type { get { return MessageLogType.Information; } }

        public ATC6x00Message(ushort[] values, IATC6x00MessageHandler msgHandler)
        {
            try
            {
                // Order matters: the semicolon index must be set before the timestamp and body are
                // cut out, and the body must exist before the event code is taken.
                m_UnparsedMessage = GetInASCII(values);
                m_LastIndexOfSemicolon = GetLastIndexOfSemicolon(m_UnparsedMessage);
                m_DateTime = GetDateTime(m_UnparsedMessage);
                m_Message = GetMessage(m_UnparsedMessage);
                this.EventCode = GetEventCode(m_Message);
                m_MessageHandler = msgHandler;
                // The return value is unused; only an exception from the handler makes the entry
                // invalid.
                m_MessageHandler.ValidateEventCode(this.EventCode);
                IsValid = true;
            }
            catch (Exception e)
            {
                s_Logger.ErrorFormat("Found invalid entry - skipping! values={0}, exception={1})", values.ToString(","), e);
                IsValid = false;
            }
        }

        public ATC6x00Message(ushort[] values, uint oid, bool lastElement, IATC6x00MessageHandler msgHandler)
            : this(values, msgHandler)
        {
            // By the time m_DateTime is copied into the OID, the chained constructor has parsed
            // it, or left it at its default if parsing failed.
            m_OID = new OID(oid) { DateTime = m_DateTime, LastElements = lastElement };
        }

        public void SetOID(uint oid, bool isLastElement)
        {
            m_OID = new OID(oid) { DateTime = m_DateTime, LastElements = isLastElement };
        }

        private string GetEventCode(string messageString)
        {
            // Skips the body's first character: for a body "X0123,U05" the event code is "0123".
            return messageString.Substring(1, 4);
        }

        /// <summary>
        /// Text without a second semicolon yields index -1, so Substring throws and the constructor
        /// marks the entry invalid.
        /// </summary>
        private DateTime GetDateTime(string unparsedMessage)
        {
            // DateTimeFormatInfo.InvariantInfo.Calendar is the Gregorian calendar:
            return DateTime.ParseExact(unparsedMessage.Substring(0, m_LastIndexOfSemicolon), DATETIME_PATTERN, CultureInfo.InvariantCulture);
        }

        private string GetMessage(string unparsedMessage)
        {
            GetLastIndexOfSemicolon(unparsedMessage);
            return unparsedMessage.Substring(m_LastIndexOfSemicolon + 1);

        }

        private int GetLastIndexOfSemicolon(string unparsedMessage)
        {
            // Searches past the first ';': in "a;b;c" the first is at 1, the search starts at 2
            // and returns 3.
            return unparsedMessage.IndexOf(';', unparsedMessage.IndexOf(';') + 1);
        }

        private string GetInASCII(ushort[] values)
        {
            var builder = new StringBuilder();

            foreach (var value in values)
            {
                // High byte first, so 0x4142 becomes "AB".
                var high = (char)(value >> 8);
                var low = (char)(value & 0xFF);
                builder.Append(high);
                builder.Append(low);
            }
            return builder.ToString().Trim();
        }

        void IMessageLogEntry.ApplyResources(Device device) { } // Not used

        private string GetText()
        {
            // If the handler has no text for the event code, the raw body is shown.
            var text = m_MessageHandler.GetMessage(this.EventCode);
            if (!string.IsNullOrWhiteSpace(text))
            {
                if (m_MessageHandler.IsAlarm(this.EventCode))
                {
                    return string.Format(text, GetAlarmText());
                }
                return text;
            }
            return m_Message;
        }

        private string GetAlarmText()
        {
            // The id is the three characters after the first comma: "U05" in "X0123,U05".
            var alarmId = m_Message.Substring((m_Message.IndexOf(",") + 1), 3);
            return $"{alarmId} - {GetLocalizedAlarmDescription(alarmId)}";
        }

        private string GetLocalizedAlarmDescription(string alarmId)
        {
            // All ids starting with 'U' share the handler's single user-alarm text.
            if (alarmId[0] == 'U')
            {
                return m_MessageHandler.UserAlarmText;
            }
            return m_MessageHandler.GetAlarm(alarmId);
        }

        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
