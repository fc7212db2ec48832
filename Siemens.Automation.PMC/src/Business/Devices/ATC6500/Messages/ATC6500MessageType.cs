namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Messages
{
    public enum ATC6500MessageType : int
    {
        ATCPowerOn = 0,
        ATCPowerOff = 1,
        ATCReboot = 2,

        AlarmBegin = 200,
        AlarmEnd = 201,
        AlarmReset = 202,
        AlarmInserted = 203,

        LimitsOn = 300,
        LimitsOff = 301,

        RemoteVariablesOn = 400,
        RemoteVariablesOff = 401,

        SerialRemoteCommunicationStarted = 500,
        SerialRemoteCommunicationStopped = 501,

        /// <summary>
        /// Codes in this group skip numbers such as 802, 805 and 810. Casting a skipped int to this
        /// enum gives an unnamed value: Enum.IsDefined returns false for it and ToString prints the
        /// bare number.
        /// </summary>
        Line1ResettingMaintenanceHours = 800,
        Line2ResettingMaintenanceHours = 801,
        Line1ResettingMaintenanceOperations = 803,
        Line2ResettingMaintenanceOperations = 804,
        ResettingGenericCounters = 806,
        ResettingLimits = 807,
        ResettingLine1Hours = 808,
        ResettingLine2Hours = 809,
        ResettingBreaker1Hours = 811,
        ResettingBreaker2Hours = 812,
        ResettingBreaker1Operations = 814,
        ResettingBreaker2Operations = 815,
        ResettingEventList = 817,
        ResettingDefaultParameters = 818,
        SavingParametersInBackupMemory = 819,
        ReloadingParametersFromBackupMemory = 820,
        ForcingIO = 821,
        ResettingA03_A04_A05Alarms = 822,
        SimulatingLineFailure = 823,

        UserPasswordProvided = 900,
        AdvancedPasswordProvided = 901,
        RemotePasswordProvided = 902,

        ExpansionModuleTypeChanged = 1000,

        OperativeModeSetToOff = 1100,
        OperativeModeSetToMan = 1101,
        OperativeModeSetToAuto = 1102,
        OperativeModeSetToTest = 1103,
        OperativeModeSetToAutExit = 1104,

        /// <summary>
        /// In the 1200 and 1300 groups, each Ok or starting event (1200, 1202, 1204) is followed by
        /// its Failed or stopping counterpart (1201, 1203, 1205).
        /// </summary>
        Line1OkInstantaneous = 1200,
        Line1FailedInstantaneous = 1201,
        Line1OkDelayed = 1202,
        Line1FailedDelayed = 1203,
        Line1StartingGenerator = 1204,
        Line1StoppingGenerator = 1205,

        Line2OkInstantaneous = 1300,
        Line2FailedInstantaneous = 1301,
        Line2OkDelayed = 1302,
        Line2FailedDelayed = 1303,
        Line2StartingGenerator = 1304,
        Line2StoppingGenerator = 1305,
        
        Line1SourceFrequencyWentHigh = 1500,
        Line1SourceFrequencyWentLow = 1501,

        Line2SourceFrequencyWentHigh = 1600,
        Line2SourceFrequencyWentLow = 1601,

        Line1VoltageGetsWithinLimits = 1800,
        Line1VoltageGetsOutOfLimits = 1801,
        Line1VoltageWentHigh = 1802,
        Line1VoltageWentLow = 1803,
        Line1PhaseLoss = 1804,
        Line1Symmetry = 1805,

        Line2VoltageGetsWithinLimits = 1900,
        Line2VoltageGetsOutOfLimits = 1901,
        Line2VoltageWentHigh = 1902,
        Line2VoltageWentLow = 1903,
        Line2PhaseLoss = 1904,
        Line2Symmetry = 1905,
        
        Breaker1Closed = 2100,
        Breaker1Opened = 2101,

        Breaker2Closed = 2200,
        Breaker2Opened = 2201,

        Line1GeneratorStartedManually = 2400,
        Line1GeneratorStoppedManually = 2401,

        Line2GeneratorStartedManually = 2500,
        Line2GeneratorStoppedManually = 2501,

        AccessingSetupMenu = 2700,
        AccessingRtcMenu = 2702,

        EnablingKeypadLock = 2800,
        DisablingKeypadLock = 2801,

        StartingSimulation = 2900,
        StoppingSimulation = 2901,

        /// <summary>
        /// TestBegin/TestEnd and TestEnable/TestDisable share the 3000 group, so the hundred alone
        /// does not tell which pair a code belongs to.
        /// </summary>
        TestBegin = 3000,
        TestEnd = 3001,

        TestEnable = 3002,
        TestDisable = 3003,

        GeneratorStarting = 3200,
        GeneratorStopping = 3201,

        TransferToSecondaryLineStarting = 3202,
        TransferToSecondaryLineStopping = 3203,

        TieBreakerClosed = 3300,
        TieBreakerOpened = 3301,
    }
}
