/*
 * Interprets ATC6500 event codes by parsing them as ATC6500MessageType names. The parsed type
 * decides whether an event is an alarm and supplies the resource key for its text in
 * ATC6x00Messages, while alarm texts come from ATC6500Alarms. On a lookup exception the text
 * methods return the key itself, and an unparseable code gives an empty message.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Messages
{
    public class ATC6500MessageHandler : IATC6x00MessageHandler
    {
        public void ValidateEventCode(string eventCode)
        {
            ATC6500MessageType messageType;
            if (!GetMessageType(eventCode, out messageType))
            {
                // Codes that do not parse as an ATC6500MessageType are rejected with an exception.
                throw new ArgumentOutOfRangeException("There is no such event code.");
            }
        }

        public string UserAlarmText
        {
            get { return ATC6500Alarms.UserAlarm; }
        }

        public int MaxNumberOfEvents
        {
            // Fixed limit of 250 events reported to the caller.
            get { return 250; }
        }

        public bool IsAlarm(string eventCode)
        {
            ATC6500MessageType messageType;
            if (GetMessageType(eventCode, out messageType))
            {
                switch (messageType)
                {
                    // Only these four types count as alarms; any other type, or a code that does
                    // not parse, returns false.
                    case ATC6500MessageType.AlarmBegin:
                    case ATC6500MessageType.AlarmEnd:
                    case ATC6500MessageType.AlarmReset:
                    case ATC6500MessageType.AlarmInserted:
                        {
                            return true;
                        }
                }
            }

            return false;
        }

        public string GetMessage(string eventCode)
        {
            ATC6500MessageType type;
            if (!GetMessageType(eventCode, out type))
            {
                return String.Empty;
            }

            // The enum name is the resource key, e.g. AlarmBegin is looked up under "AlarmBegin";
            // ResourceManager.GetString returns null for a key that is absent.
            var resource = type.ToString();
            string resourceMessage;
            try
            {
                resourceMessage = ATC6x00Messages.ResourceManager.GetString(resource);
            }
            catch (Exception)
            {
                // If the lookup throws, the enum name itself is shown as the text.
                resourceMessage = resource;
            }

            return resourceMessage;
        }

        public string GetAlarm(string alarmCode)
        {
            try
            {
                // Codes such as "A01" match the keys of ATC6500Alarms; on an exception the raw
                // code is returned.
                return ATC6500Alarms.ResourceManager.GetString(alarmCode);
            }
            catch (Exception)
            {
                return alarmCode;
            }
        }

        private bool GetMessageType(string eventCode, out ATC6500MessageType messageType)
        {
            // Enum.TryParse is case-sensitive and also accepts numeric strings, so "42" parses
            // even when 42 is no defined member; null returns false.
            return Enum.TryParse(eventCode, out messageType);
        }
    }
}
