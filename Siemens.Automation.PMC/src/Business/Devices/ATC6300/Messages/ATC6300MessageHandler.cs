/*
 * Maps ATC6300 event codes to message types, alarm flags and localized text, and maps alarm codes
 * to alarm text. Every event lookup goes through GetMessageType, so a code is known exactly when
 * it parses as an ATC6300MessageType. Text comes from resource tables keyed by the type name or by
 * the alarm code.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Messages
{

    /// <summary>
    /// Message handler for the ATC6300 with regard to message code and text
    /// </summary>
    public class ATC6300MessageHandler : IATC6x00MessageHandler
    {
        public void ValidateEventCode(string eventCode)
        {
            ATC6300MessageType messageType;
            // An unknown code throws; a known code returns with no other effect.
            if (!GetMessageType(eventCode, out messageType))
                throw new ArgumentOutOfRangeException("There is no such event code.");
        }

        public string UserAlarmText { get { return ATC6300Alarms.UserAlarm; } }

        public int MaxNumberOfEvents { get { return 100; } }

        public bool IsAlarm(string eventCode)
        {
            ATC6300MessageType messageType;
            if (GetMessageType(eventCode, out messageType))
            {
                // Only the four alarm message types count as alarms; any other known type and any
                // unparsable code give false.
                switch (messageType)
                {
                    case ATC6300MessageType.AlarmBegin:
                    case ATC6300MessageType.AlarmEnd:
                    case ATC6300MessageType.AlarmReset:
                    case ATC6300MessageType.AlarmInserted:
                        return true;
                }
                return false;
            }
            return false;
        }
    
        public string GetMessage(string eventCode)
        {
            ATC6300MessageType messageType;
            string sCode, sText;
            // An unparsable code yields an empty string here, where ValidateEventCode would throw.
            if (GetMessageType(eventCode, out messageType))
            {
                // The enum member name is the resource key, so AlarmBegin is looked up as
                // "AlarmBegin"; if the lookup throws, that name itself becomes the text.
                sCode = messageType.ToString();
                try
                {
                    sText = ATC6x00Messages.ResourceManager.GetString(sCode);
                }
                catch(Exception)
                {
                    sText = sCode;
                }
            }
            else
                return string.Empty;
            return sText;
        }

        public string GetAlarm(string alarmCode)
        {
            try
            {
                // The alarm code is used as the resource key as given; if the lookup throws, the
                // code itself is returned.
                return ATC6300Alarms.ResourceManager.GetString(alarmCode);
            }
            catch (Exception)
            {
                return alarmCode;
            }
        }

        private bool GetMessageType(string eventCode, out ATC6300MessageType messageType)
        {
            // Enum.TryParse is case-sensitive in this form and returns false for null; it also
            // accepts numeric strings and comma-separated names, so such codes count as known.
            return Enum.TryParse(eventCode, out messageType);
        }

    }
}
