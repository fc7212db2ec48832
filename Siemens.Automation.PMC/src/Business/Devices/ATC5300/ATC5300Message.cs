/*
 * Decodes one raw event record from an ATC5300 device, given as 16-bit words, into an entry for
 * the message log. The constructor unpacks a timestamp from the first three words and the event
 * code from the fourth, then builds an OID stamped with that time. If decoding throws, the record
 * is logged and flagged through IsValid, and the exception does not propagate. The
 * IMessageLogEntry members return fixed values for category, severity and state, and report the
 * stored time in UTC. The text is resolved on each read through GetText, which maps every known
 * event code to a resource string.
 */
using System;
using System.Diagnostics;
using log4net;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.ATC5300
{
    /// <summary>
    /// Entries cannot change after construction: the timestamp and OID are readonly and every
    /// setter is private, so the constructor fixes all state.
    /// </summary>
    [DebuggerDisplay("ID = {m_OID} DateTime = {m_DateTime}")]
    public class ATC5300Message : IMessageLogEntry
    {
        /// <summary>
        /// One logger is shared by all instances and is named after the declaring type, found by
        /// reflection. Both error paths below write to it.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds the device time as decoded, with no time zone attached; the DateTime accessor
        /// treats it as UTC. It keeps DateTime's default if its own construction throws.
        /// </summary>
        private readonly DateTime m_DateTime;
        /// <summary>
        /// Identity returned through IMessageLogEntry.OID. It also carries the decoded timestamp
        /// and the last-element flag passed to the constructor.
        /// </summary>
        private readonly OID m_OID;

        /// <summary>
        /// True only when the constructor got through decoding without an exception. When false,
        /// the time, OID and event code may still hold default values, so the entry's other members
        /// do not describe a real record.
        /// </summary>
        public bool IsValid { get; private set; }

        /// <summary>
        /// Event number taken from word 3. The cast checks nothing, so a value the enum does not
        /// name is kept as it is and reaches the default branch of GetText.
        /// </summary>
        private ATC5300MessageTypes EventCode { get; set;}

        #region IMessageLogEntry Members

        /// <summary>
        /// Always empty; these entries carry no category.
        /// </summary>
        string IMessageLogEntry.Category
        {
            get { return ""; }
        }

        /// <summary>
        /// Returns the raw event number, so even an unnamed code comes back as its integer value.
        /// </summary>
        public Int32 EventID => (Int32)EventCode;

        DateTime IMessageLogEntry.DateTime
        {
            get
            {
                // Converts from UTC into this entry's TimeZoneInfo. Because that property returns
                // UTC, the clock value stays exactly as decoded. Changing TimeZoneInfo alone would
                // shift every reported time.
                return System.TimeZoneInfo.ConvertTime(m_DateTime, System.TimeZoneInfo.Utc, this.TimeZoneInfo);
            }
        }

        DateTimeState IMessageLogEntry.DateTimeState
        {
            // Returned as Valid for every entry, whatever IsValid holds.
            get { return DateTimeState.Valid; }
        }

        public TimeZoneInfo TimeZoneInfo
        {
            // Fixed to UTC and used as the target zone of the conversion in the DateTime accessor.
            get { return System.TimeZoneInfo.Utc; }
        }

        public PropertyGridProperties Details
        {
            // These entries provide no property-grid details, so callers receive null.
            get { return null; }
        }

        OID IMessageLogEntry.OID
        {
            get { return m_OID; }
        }

        string IMessageLogEntry.Text
        {
            // The text is rebuilt on every read rather than stored. An unknown event code
            // therefore logs an error each time the text is fetched.
            get { return GetText(); }
        }

        MessageLogType IMessageLogEntry.Type
        {
            get
            {
                // Every event, alarm codes included, is reported as Information; only the text
                // tells them apart.
                return MessageLogType.Information;
            }
        }

        /// <summary>
        /// values must hold at least four words. Words 0 to 2 pack the timestamp as byte pairs, and
        /// word 3 is the event code. oid becomes the entry's identity, and lastElement is stored on
        /// that OID.
        /// </summary>
        public ATC5300Message(UInt16[] values, UInt32 oid, Boolean lastElement)
        {
            // The catch below handles any failure in this block, including an array too short or a
            // byte out of range for its date part. The constructor then completes with IsValid
            // false instead of throwing.
            try
            {
                // Word 2 holds the year minus 2000 in its low byte (years 2000 to 2255) and the
                // month in its high byte. Word 1 holds the day in its low byte and the second in
                // its high byte. Word 0 holds the hour in its high byte and the minute in its low
                // byte. For example, word 0 = 0x0E1E gives hour 14 and minute 30, and word 1 =
                // 0x2D0F gives second 45 on day 15. A month byte of 0 or 13, or an hour above 23,
                // makes DateTime throw.
                m_DateTime = new DateTime(((values[2] & 0x00FF) + 2000), (values[2] >> 8), (values[1] & 0x00FF), (values[0] >> 8), (values[0] & 0x00FF), (values[1] >> 8));
                // Needs m_DateTime to be assigned first, because the OID copies it; swapping these
                // two lines would stamp the OID with the default time.
                m_OID = new OID(oid) { DateTime = m_DateTime, LastElements = lastElement };

                // Set before word 3 is read. If the array has only three words, that read throws
                // and the catch resets this flag to false.
                IsValid = true;

                // An unchecked cast: the word is kept as it is, and unknown values are left for
                // GetText to report.
                EventCode = (ATC5300MessageTypes) values[3];
            }
            catch(Exception e)
            {
                // Logs the raw words joined with commas, the OID number and the exception, so the
                // rejected record can be traced afterwards.
                s_Logger.ErrorFormat("Found invalid entry - skipping! values={0}, oid={1}, exception={2})", values.ToString(","), oid, e);
                // The readonly fields already assigned keep their values; only this flag marks the
                // entry as unusable.
                IsValid = false;
            }
        }

        /// <summary>
        /// Nothing needs applying; the text comes from resource strings at the moment it is read.
        /// </summary>
        void IMessageLogEntry.ApplyResources(Device device)
        {
        }
        #endregion

        /// <summary>
        /// Returns the resource string for the event code, with one case per named code. Any other
        /// value is logged as an error and formatted into Resource.UnknownEvent.
        /// </summary>
        private String GetText()
        {
            switch (EventCode)
            {
                // Power and operating-mode events come first. Each returns its fixed text with no
                // values inserted.
                case ATC5300MessageTypes.ATCPowerOn: return ATC5300Messages.ATCPowerOn;
                case ATC5300MessageTypes.ATCPowerOff: return ATC5300Messages.ATCPowerOff;
                case ATC5300MessageTypes.ATCReboot: return ATC5300Messages.ATCReboot;
                case ATC5300MessageTypes.ModeChangedToResetOff: return ATC5300Messages.ModeChangedToResetOff;
                case ATC5300MessageTypes.ModeChangedToMAN: return ATC5300Messages.ModeChangedToMAN;
                case ATC5300MessageTypes.ModeChangedToAUT: return ATC5300Messages.ModeChangedToAUT;
                case ATC5300MessageTypes.ModeChangedToTEST: return ATC5300Messages.ModeChangedToTEST;
                case ATC5300MessageTypes.ExternalGeneratorStartBegin: return ATC5300Messages.ExternalGeneratorStartBegin;
                case ATC5300MessageTypes.ExternalGeneratorStartEnd: return ATC5300Messages.ExternalGeneratorStartEnd;
                case ATC5300MessageTypes.ExternalTransferSignalBegin: return ATC5300Messages.ExternalTransferSignalBegin;
                case ATC5300MessageTypes.ExternalTransferSignalEnd: return ATC5300Messages.ExternalTransferSignalEnd;
                case ATC5300MessageTypes.AutomaticTestEabled: return ATC5300Messages.AutomaticTestEabled;
                case ATC5300MessageTypes.AutomaticTestDisabled: return ATC5300Messages.AutomaticTestDisabled;
                case ATC5300MessageTypes.BeginOfAutomaticTest: return ATC5300Messages.BeginOfAutomaticTest;
                case ATC5300MessageTypes.EndOfAutomaticTest: return ATC5300Messages.EndOfAutomaticTest;
                case ATC5300MessageTypes.StartCommandToGenerator1: return ATC5300Messages.StartCommandToGenerator1;
                case ATC5300MessageTypes.StopCommandToGenerator1: return ATC5300Messages.StopCommandToGenerator1;
                case ATC5300MessageTypes.StartCommandToGenerator2: return ATC5300Messages.StartCommandToGenerator2;
                case ATC5300MessageTypes.StopCommandToGenerator2: return ATC5300Messages.StopCommandToGenerator2;
                case ATC5300MessageTypes.ManualStartCommand: return ATC5300Messages.ManualStartCommand;
                case ATC5300MessageTypes.ManualStopCommand: return ATC5300Messages.ManualStopCommand;
                case ATC5300MessageTypes.ManualSwitchLine1: return ATC5300Messages.ManualSwitchLine1;
                case ATC5300MessageTypes.ManualSwitchLine2: return ATC5300Messages.ManualSwitchLine2;
                case ATC5300MessageTypes.BeginOfLineFailureSimulation: return ATC5300Messages.BeginOfLineFailureSimulation;
                case ATC5300MessageTypes.EndOfLineFailureSimulation: return ATC5300Messages.EndOfLineFailureSimulation;
                case ATC5300MessageTypes.BeginOfTestOnLoad: return ATC5300Messages.BeginOfTestOnLoad;
                case ATC5300MessageTypes.EndOfTestOnLoad: return ATC5300Messages.EndOfTestOnLoad;
                case ATC5300MessageTypes.Line1IntoLimits: return ATC5300Messages.Line1IntoLimits;
                case ATC5300MessageTypes.Line1OutOfLimits: return ATC5300Messages.Line1OutOfLimits;
                case ATC5300MessageTypes.Line1Present: return ATC5300Messages.Line1Present;
                case ATC5300MessageTypes.Line1Absent: return ATC5300Messages.Line1Absent;
                case ATC5300MessageTypes.Line1VoltageIntoLimits: return ATC5300Messages.Line1VoltageIntoLimits;
                case ATC5300MessageTypes.Line1VoltageOutOfLimits: return ATC5300Messages.Line1VoltageOutOfLimits;
                case ATC5300MessageTypes.Line1FrequencyIntoLimits: return ATC5300Messages.Line1FrequencyIntoLimits;
                case ATC5300MessageTypes.Line1FrequencyOutOfLimits: return ATC5300Messages.Line1FrequencyOutOfLimits;
                case ATC5300MessageTypes.Line1PhaseSequenceOk: return ATC5300Messages.Line1PhaseSequenceOk;
                case ATC5300MessageTypes.Line1PhaseSequenceWrong: return ATC5300Messages.Line1PhaseSequenceWrong;
                case ATC5300MessageTypes.Line1AsymmetryIntoLimits: return ATC5300Messages.Line1AsymmetryIntoLimits;
                case ATC5300MessageTypes.Line1AsymmetryOutOfLimits: return ATC5300Messages.Line1AsymmetryOutOfLimits;
                case ATC5300MessageTypes.Line1SwitchClosed: return ATC5300Messages.Line1SwitchClosed;
                case ATC5300MessageTypes.Line1SwitchOpened: return ATC5300Messages.Line1SwitchOpened;
                case ATC5300MessageTypes.Line1VoltageBelowMinimum: return ATC5300Messages.Line1VoltageBelowMinimum;
                case ATC5300MessageTypes.Line1VoltageAboveMaximum: return ATC5300Messages.Line1VoltageAboveMaximum;
                case ATC5300MessageTypes.Line1PhaseFailure: return ATC5300Messages.Line1PhaseFailure;
                case ATC5300MessageTypes.Line1FrequencyBelowMinimum: return ATC5300Messages.Line1FrequencyBelowMinimum;
                case ATC5300MessageTypes.Line1FrequencyAboveMaximum: return ATC5300Messages.Line1FrequencyAboveMaximum;
                case ATC5300MessageTypes.Line2IntoLimits: return ATC5300Messages.Line2IntoLimits;
                case ATC5300MessageTypes.Line2OutOfLimits: return ATC5300Messages.Line2OutOfLimits;
                case ATC5300MessageTypes.Line2Present: return ATC5300Messages.Line2Present;
                case ATC5300MessageTypes.Line2Absent: return ATC5300Messages.Line2Absent;
                case ATC5300MessageTypes.Line2VoltageIntoLimits: return ATC5300Messages.Line2VoltageIntoLimits;
                case ATC5300MessageTypes.Line2VoltageOutOfLimits: return ATC5300Messages.Line2VoltageOutOfLimits;
                case ATC5300MessageTypes.Line2FrequencyIntoLimits: return ATC5300Messages.Line2FrequencyIntoLimits;
                case ATC5300MessageTypes.Line2FrequencyOutOfLimits: return ATC5300Messages.Line2FrequencyOutOfLimits;
                case ATC5300MessageTypes.Line2PhaseSequenceOk: return ATC5300Messages.Line2PhaseSequenceOk;
                case ATC5300MessageTypes.Line2PhaseSequenceWrong: return ATC5300Messages.Line2PhaseSequenceWrong;
                case ATC5300MessageTypes.Line2AsymmetryIntoLimits: return ATC5300Messages.Line2AsymmetryIntoLimits;
                case ATC5300MessageTypes.Line2AsymmetryOutOfLimits: return ATC5300Messages.Line2AsymmetryOutOfLimits;
                case ATC5300MessageTypes.Line2SwitchClosed: return ATC5300Messages.Line2SwitchClosed;
                case ATC5300MessageTypes.Line2SwitchOpened: return ATC5300Messages.Line2SwitchOpened;
                case ATC5300MessageTypes.Line2VoltageBelowMinimum: return ATC5300Messages.Line2VoltageBelowMinimum;
                case ATC5300MessageTypes.Line2VoltageAboveMaximum: return ATC5300Messages.Line2VoltageAboveMaximum;
                case ATC5300MessageTypes.Line2PhaseFailure: return ATC5300Messages.Line2PhaseFailure;
                case ATC5300MessageTypes.Line2FrequencyBelowMinimum: return ATC5300Messages.Line2FrequencyBelowMinimum;
                case ATC5300MessageTypes.Line2FrequencyAboveMaximum: return ATC5300Messages.Line2FrequencyAboveMaximum;
                case ATC5300MessageTypes.AlarmsManualReset: return ATC5300Messages.AlarmsManualReset;
                // Alarms A01 to A20 come as Begin and End pairs, and each half has its own text.
                case ATC5300MessageTypes.BeginOfAlarmA01LowBatteryVoltage: return ATC5300Messages.BeginOfAlarmA01LowBatteryVoltage;
                case ATC5300MessageTypes.BeginOfAlarmA02HighBatteryVoltage: return ATC5300Messages.BeginOfAlarmA02HighBatteryVoltage;
                case ATC5300MessageTypes.BeginOfAlarmA03Line1SwitchFault: return ATC5300Messages.BeginOfAlarmA03Line1SwitchFault;
                case ATC5300MessageTypes.BeginOfAlarmA04Line2SwitchFault: return ATC5300Messages.BeginOfAlarmA04Line2SwitchFault;
                case ATC5300MessageTypes.BeginOfAlarmA05Line1WrongPhaseSequence: return ATC5300Messages.BeginOfAlarmA05Line1WrongPhaseSequence;
                case ATC5300MessageTypes.BeginOfAlarmA06Line2WrongPhaseSequence: return ATC5300Messages.BeginOfAlarmA06Line2WrongPhaseSequence;
                case ATC5300MessageTypes.BeginOfAlarmA07LoadNotPoweredTimeout: return ATC5300Messages.BeginOfAlarmA07LoadNotPoweredTimeout;
                case ATC5300MessageTypes.BeginOfAlarmA08GeneratorNotReady: return ATC5300Messages.BeginOfAlarmA08GeneratorNotReady;
                case ATC5300MessageTypes.BeginOfAlarmA09EmergencyStop: return ATC5300Messages.BeginOfAlarmA09EmergencyStop;
                case ATC5300MessageTypes.BeginOfAlarmA10: return ATC5300Messages.BeginOfAlarmA10;
                case ATC5300MessageTypes.BeginOfAlarmLine1BreakerTrip: return ATC5300Messages.BeginOfAlarmLine1BreakerTrip;
                case ATC5300MessageTypes.BeginOfAlarmLine2BreakerTrip: return ATC5300Messages.BeginOfAlarmLine2BreakerTrip;
                case ATC5300MessageTypes.BeginOfAlarmLine1BreakerWithdraw: return ATC5300Messages.BeginOfAlarmLine1BreakerWithdrawn;
                case ATC5300MessageTypes.BeginOfAlarmLine2BreakerWithdraw: return ATC5300Messages.BeginOfAlarmLine2BreakerWithdrawn;
                case ATC5300MessageTypes.BeginOfAlarmA15: return ATC5300Messages.BeginOfAlarmA15;
                case ATC5300MessageTypes.BeginOfAlarmA16: return ATC5300Messages.BeginOfAlarmA16;
                case ATC5300MessageTypes.BeginOfAlarmA17: return ATC5300Messages.BeginOfAlarmA17;
                case ATC5300MessageTypes.BeginOfAlarmA18: return ATC5300Messages.BeginOfAlarmA18;
                case ATC5300MessageTypes.BeginOfAlarmA19: return ATC5300Messages.BeginOfAlarmA19;
                case ATC5300MessageTypes.BeginOfAlarmA20: return ATC5300Messages.BeginOfAlarmA20;
                // The End half of each alarm pair, in the same A01 to A20 order as the Begin cases
                // above.
                case ATC5300MessageTypes.EndOfAlarmA01LowBatteryVoltage: return ATC5300Messages.EndOfAlarmA01LowBatteryVoltage;
                case ATC5300MessageTypes.EndOfAlarmA02HighBatteryVoltage: return ATC5300Messages.EndOfAlarmA02HighBatteryVoltage;
                case ATC5300MessageTypes.EndOfAlarmA03Line1SwitchFault: return ATC5300Messages.EndOfAlarmA03Line1SwitchFault;
                case ATC5300MessageTypes.EndOfAlarmA04Line2SwitchFault: return ATC5300Messages.EndOfAlarmA04Line2SwitchFault;
                case ATC5300MessageTypes.EndOfAlarmA05Line1WrongPhaseSequence: return ATC5300Messages.EndOfAlarmA05Line1WrongPhaseSequence;
                case ATC5300MessageTypes.EndOfAlarmA06Line2WrongPhaseSequence: return ATC5300Messages.EndOfAlarmA06Line2WrongPhaseSequence;
                case ATC5300MessageTypes.EndOfAlarmA07LoadNotPoweredTimeout: return ATC5300Messages.EndOfAlarmA07LoadNotPoweredTimeout;
                case ATC5300MessageTypes.EndOfAlarmA08GeneratorNotReady: return ATC5300Messages.EndOfAlarmA08GeneratorNotReady;
                case ATC5300MessageTypes.EndOfAlarmA09EmergencyStop: return ATC5300Messages.EndOfAlarmA09EmergencyStop;
                case ATC5300MessageTypes.EndOfAlarmA10: return ATC5300Messages.EndOfAlarmA10;
                case ATC5300MessageTypes.EndOfAlarmLine1BreakerTrip: return ATC5300Messages.EndOfAlarmLine1BreakerTrip;
                case ATC5300MessageTypes.EndOfAlarmLine2BreakerTrip: return ATC5300Messages.EndOfAlarmLine2BreakerTrip;
                case ATC5300MessageTypes.EndOfAlarmLine1BreakerWithdrawn: return ATC5300Messages.EndOfAlarmLine1BreakerWithdrawn;
                case ATC5300MessageTypes.EndOfAlarmLine2BreakerWithdrawn: return ATC5300Messages.EndOfAlarmLine2BreakerWithdrawn;
                case ATC5300MessageTypes.EndOfAlarmA15: return ATC5300Messages.EndOfAlarmA15;
                case ATC5300MessageTypes.EndOfAlarmA16: return ATC5300Messages.EndOfAlarmA16;
                case ATC5300MessageTypes.EndOfAlarmA17: return ATC5300Messages.EndOfAlarmA17;
                case ATC5300MessageTypes.EndOfAlarmA18: return ATC5300Messages.EndOfAlarmA18;
                case ATC5300MessageTypes.EndOfAlarmA19: return ATC5300Messages.EndOfAlarmA19;
                case ATC5300MessageTypes.EndOfAlarmA20: return ATC5300Messages.EndOfAlarmA20;
                // Each of the setup menus P1 to P10 has its own modification text.
                case ATC5300MessageTypes.MenuP1Modified: return ATC5300Messages.MenuP1Modified;
                case ATC5300MessageTypes.MenuP2Modified: return ATC5300Messages.MenuP2Modified;
                case ATC5300MessageTypes.MenuP3Modified: return ATC5300Messages.MenuP3Modified;
                case ATC5300MessageTypes.MenuP4Modified: return ATC5300Messages.MenuP4Modified;
                case ATC5300MessageTypes.MenuP5Modified: return ATC5300Messages.MenuP5Modified;
                case ATC5300MessageTypes.MenuP6Modified: return ATC5300Messages.MenuP6Modified;
                case ATC5300MessageTypes.MenuP7Modified: return ATC5300Messages.MenuP7Modified;
                case ATC5300MessageTypes.MenuP8Modified: return ATC5300Messages.MenuP8Modified;
                case ATC5300MessageTypes.MenuP9Modified: return ATC5300Messages.MenuP9Modified;
                case ATC5300MessageTypes.MenuP10Modified: return ATC5300Messages.MenuP10Modified;
                case ATC5300MessageTypes.RealTimeClockModified: return ATC5300Messages.RealTimeClockModified;
                case ATC5300MessageTypes.SetupParametersResetToDefault: return ATC5300Messages.SetupParametersResetToDefault;
                case ATC5300MessageTypes.KeyboardUnlocked: return ATC5300Messages.KeyboardUnlocked;
                case ATC5300MessageTypes.KeyboardLocked: return ATC5300Messages.KeyboardLocked;
                case ATC5300MessageTypes.EventLogCleared: return ATC5300Messages.EventLogCleared;
                case ATC5300MessageTypes.HourMetersCleared: return ATC5300Messages.HourMetersCleared;
                case ATC5300MessageTypes.OperationCountersCleared: return ATC5300Messages.OperationCountersCleared;
                // Remote-control, modem, SMS and e-mail events, each mapped to its own resource
                // string.
                case ATC5300MessageTypes.BeginOfRemoteControl: return ATC5300Messages.BeginOfRemoteControl;
                case ATC5300MessageTypes.EndOfRemoteControl: return ATC5300Messages.EndOfRemoteControl;
                case ATC5300MessageTypes.IncomingCallFromModem: return ATC5300Messages.IncomingCallFromModem;
                case ATC5300MessageTypes.ModemLineClosed: return ATC5300Messages.ModemLineClosed;
                case ATC5300MessageTypes.ModemCallToPC: return ATC5300Messages.ModemCallToPC;
                case ATC5300MessageTypes.ConnectionToPCOk: return ATC5300Messages.ConnectionToPCOk;
                case ATC5300MessageTypes.ConnectionToPCFailed: return ATC5300Messages.ConnectionToPCFailed;
                case ATC5300MessageTypes.SMSSentToUser1: return ATC5300Messages.SMSSentToUser1;
                case ATC5300MessageTypes.SMSSentToUser2: return ATC5300Messages.SMSSentToUser2;
                case ATC5300MessageTypes.SMSSentToUser3: return ATC5300Messages.SMSSentToUser3;
                case ATC5300MessageTypes.SMSSendingOk: return ATC5300Messages.SMSSendingOk;
                case ATC5300MessageTypes.SMSSendingFailed: return ATC5300Messages.SMSSendingFailed;
                case ATC5300MessageTypes.EMailSending: return ATC5300Messages.EMailSending;
                case ATC5300MessageTypes.EMailSentOk: return ATC5300Messages.EMailSentOk;
                case ATC5300MessageTypes.EMailSendingFailed: return ATC5300Messages.EMailSendingFailed;
                case ATC5300MessageTypes.IncomingSMSCommands: return ATC5300Messages.IncomingSMSCommands;
                // Reached by any code that no case above names, including values the unchecked
                // cast in the constructor let through.
                default: 
                    // Runs on every read of Text, so one unknown entry can produce repeated log
                    // lines.
                    s_Logger.ErrorFormat("Found invalid EventCode {0}", EventCode);
                    // Formatting an enum value the enum does not name yields its number, so the
                    // message shows the raw code.
                    return String.Format( Resource.UnknownEvent, EventCode);
            }
        }
    }
}
