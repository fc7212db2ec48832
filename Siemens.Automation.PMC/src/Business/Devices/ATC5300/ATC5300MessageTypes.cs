namespace Siemens.Automation.PMC.Business.Devices.ATC5300
{
    public enum ATC5300MessageTypes
    {
        // General events
        ATCPowerOn = 0x1,
        /// <summary>
        /// General events run from 0x1 to 0xd, with 0x4 and 0x9 unassigned.
        /// </summary>
        ATCPowerOff = 0x2,
        ATCReboot = 0x3,
        ModeChangedToResetOff = 0x5,
        ModeChangedToMAN = 0x6,
        ModeChangedToAUT = 0x7,
        ModeChangedToTEST = 0x8,
        ExternalGeneratorStartBegin = 0xa,
        ExternalGeneratorStartEnd = 0xb,
        ExternalTransferSignalBegin = 0xc,
        ExternalTransferSignalEnd = 0xd,

        // Test events
        AutomaticTestEabled = 0x14,
        AutomaticTestDisabled = 0x15,
        BeginOfAutomaticTest = 0x16,
        EndOfAutomaticTest = 0x17,
        /// <summary>
        /// Codes 0x18 and 0x19 are unassigned between the automatic test events and the generator
        /// command events.
        /// </summary>
        StartCommandToGenerator1 = 0x1a,
        StopCommandToGenerator1 = 0x1b,
        StartCommandToGenerator2 = 0x1c,
        StopCommandToGenerator2 = 0x1d,
        ManualStartCommand = 0x1e,
        ManualStopCommand = 0x1f,
        ManualSwitchLine1 = 0x20,
        ManualSwitchLine2 = 0x21,
        BeginOfLineFailureSimulation = 0x22,
        EndOfLineFailureSimulation = 0x23,
        BeginOfTestOnLoad = 0x24,
        EndOfTestOnLoad = 0x25,
        // Events of Line 1
        Line1IntoLimits = 0x28,
        Line1OutOfLimits = 0x29,
        Line1Present = 0x2a,
        Line1Absent = 0x2b,
        Line1VoltageIntoLimits = 0x2c,
        Line1VoltageOutOfLimits = 0x2d,
        Line1FrequencyIntoLimits = 0x2e,
        Line1FrequencyOutOfLimits = 0x2f,
        Line1PhaseSequenceOk = 0x30,
        Line1PhaseSequenceWrong = 0x31,
        Line1AsymmetryIntoLimits = 0x32,
        Line1AsymmetryOutOfLimits = 0x33,
        Line1SwitchClosed = 0x34,
        Line1SwitchOpened = 0x35,
        Line1VoltageBelowMinimum = 0x36,
        Line1VoltageAboveMaximum = 0x37,
        Line1PhaseFailure = 0x38,
        Line1FrequencyBelowMinimum = 0x39,
        Line1FrequencyAboveMaximum = 0x3a,
        // Events of Line 2
        Line2IntoLimits = 0x3c,
        Line2OutOfLimits = 0x3d,
        Line2Present = 0x3e,
        Line2Absent = 0x3f,
        Line2VoltageIntoLimits = 0x40,
        Line2VoltageOutOfLimits = 0x41,
        Line2FrequencyIntoLimits = 0x42,
        Line2FrequencyOutOfLimits = 0x43,
        Line2PhaseSequenceOk = 0x44,
        Line2PhaseSequenceWrong = 0x45,
        Line2AsymmetryIntoLimits = 0x46,
        Line2AsymmetryOutOfLimits = 0x47,
        Line2SwitchClosed = 0x48,
        Line2SwitchOpened = 0x49,
        Line2VoltageBelowMinimum = 0x4a,
        Line2VoltageAboveMaximum = 0x4b,
        Line2PhaseFailure = 0x4c,
        Line2FrequencyBelowMinimum = 0x4d,
        Line2FrequencyAboveMaximum = 0x4e,

        // Alarms events
        AlarmsManualReset = 0x50,
        /// <summary>
        /// Twenty alarm begin codes run contiguously from 0x51 to 0x64; AlarmsManualReset at 0x50
        /// has no matching end code.
        /// </summary>
        BeginOfAlarmA01LowBatteryVoltage = 0x51,
        BeginOfAlarmA02HighBatteryVoltage = 0x52,
        BeginOfAlarmA03Line1SwitchFault = 0x53,
        BeginOfAlarmA04Line2SwitchFault = 0x54,
        BeginOfAlarmA05Line1WrongPhaseSequence = 0x55,
        BeginOfAlarmA06Line2WrongPhaseSequence = 0x56,
        BeginOfAlarmA07LoadNotPoweredTimeout = 0x57,
        BeginOfAlarmA08GeneratorNotReady = 0x58,
        BeginOfAlarmA09EmergencyStop = 0x59,
        BeginOfAlarmA10 = 0x5a,
        BeginOfAlarmLine1BreakerTrip = 0x5b,
        BeginOfAlarmLine2BreakerTrip = 0x5c,
        BeginOfAlarmLine1BreakerWithdraw = 0x5d,
        BeginOfAlarmLine2BreakerWithdraw = 0x5e,
        BeginOfAlarmA15 = 0x5f,
        BeginOfAlarmA16 = 0x60,
        BeginOfAlarmA17 = 0x61,
        BeginOfAlarmA18 = 0x62,
        BeginOfAlarmA19 = 0x63,
        BeginOfAlarmA20 = 0x64,

        /// <summary>
        /// Each end code is its begin code plus 0x14: BeginOfAlarmA01LowBatteryVoltage 0x51 plus
        /// 0x14 gives EndOfAlarmA01LowBatteryVoltage 0x65, and BeginOfAlarmA20 0x64 gives
        /// EndOfAlarmA20 0x78.
        /// </summary>
        EndOfAlarmA01LowBatteryVoltage = 0x65,
        EndOfAlarmA02HighBatteryVoltage = 0x66,
        EndOfAlarmA03Line1SwitchFault = 0x67,
        EndOfAlarmA04Line2SwitchFault = 0x68,
        EndOfAlarmA05Line1WrongPhaseSequence = 0x69,
        EndOfAlarmA06Line2WrongPhaseSequence = 0x6a,
        EndOfAlarmA07LoadNotPoweredTimeout = 0x6b,
        EndOfAlarmA08GeneratorNotReady = 0x6c,
        EndOfAlarmA09EmergencyStop = 0x6d,
        EndOfAlarmA10 = 0x6e,
        EndOfAlarmLine1BreakerTrip = 0x6f,
        EndOfAlarmLine2BreakerTrip = 0x70,
        EndOfAlarmLine1BreakerWithdrawn = 0x71,
        EndOfAlarmLine2BreakerWithdrawn = 0x72,
        EndOfAlarmA15 = 0x73,
        EndOfAlarmA16 = 0x74,
        EndOfAlarmA17 = 0x75,
        EndOfAlarmA18 = 0x76,
        EndOfAlarmA19 = 0x77,
        EndOfAlarmA20 = 0x78,

        // Setup events
        MenuP1Modified = 0x82,
        /// <summary>
        /// Menu modification codes run from 0x82 for P1 to 0x8b for P10, one code per menu.
        /// </summary>
        MenuP2Modified = 0x83,
        MenuP3Modified = 0x84,
        MenuP4Modified = 0x85,
        MenuP5Modified = 0x86,
        MenuP6Modified = 0x87,
        MenuP7Modified = 0x88,
        MenuP8Modified = 0x89,
        MenuP9Modified = 0x8a,
        MenuP10Modified = 0x8b,
        RealTimeClockModified = 0x8c,
        SetupParametersResetToDefault = 0x8d,
        KeyboardUnlocked = 0x8e,
        KeyboardLocked = 0x8f,
        /// <summary>
        /// Codes 0x90 to 0x95 are unassigned, and the clearing events resume at 0x96.
        /// </summary>
        EventLogCleared = 0x96,
        HourMetersCleared = 0x97,
        OperationCountersCleared = 0x98,

        // Remote Control Events
        BeginOfRemoteControl = 0xd2,
        /// <summary>
        /// Remote control events run contiguously from 0xd2 to 0xe1, which is the highest code in
        /// the enum.
        /// </summary>
        EndOfRemoteControl = 0xd3,
        IncomingCallFromModem = 0xd4,
        ModemLineClosed = 0xd5,
        ModemCallToPC = 0xd6,
        ConnectionToPCOk = 0xd7,
        ConnectionToPCFailed = 0xd8,
        SMSSentToUser1 = 0xd9,
        SMSSentToUser2 = 0xda,
        SMSSentToUser3 = 0xdb,
        SMSSendingOk = 0xdc,
        SMSSendingFailed = 0xdd,
        EMailSending = 0xde,
        EMailSentOk = 0xdf,
        EMailSendingFailed = 0xe0,
        IncomingSMSCommands = 0xe1
    }
}
