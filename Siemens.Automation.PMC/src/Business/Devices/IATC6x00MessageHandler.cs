namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Defines a simple message handler for ATC6x00 event log messages
    /// </summary>
    public interface IATC6x00MessageHandler
    {
        /// <summary>
        /// Returns true, if the event code belonds to a alarm
        /// </summary>
        bool IsAlarm(string eventCode);

        /// <summary>
        /// Text used for user alarms.
        /// </summary>
        string UserAlarmText { get; }

        /// <summary>
        /// Returns the textual representation of the alarm code 
        /// </summary>
        /// <param name="alarmCode">The alarm code to process</param>
        string GetAlarm(string alarmCode);

        /// <summary>
        /// Returns the text of the event message 
        /// </summary>
        string GetMessage(string eventCode);

        /// <summary>
        /// Maximum number of event log codes.  
        /// </summary>
        int MaxNumberOfEvents { get; }

        /// <summary>
        /// Throws DeviceParseException if the eventCode is unknown to the system.
        /// </summary>
        void ValidateEventCode(string eventCode);
    }
}
