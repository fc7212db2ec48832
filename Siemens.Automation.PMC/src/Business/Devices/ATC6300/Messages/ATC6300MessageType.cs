namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Messages
{
    public enum ATC6300MessageType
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
        Line1OkInstantaneous = 1200,
        Line1FailedInstantaneous = 1201,
        Line1OkDelayed = 1202,
        Line1FailedDelayed = 1203,
        Line1StartingGenerator = 1204,
        Line1StoppingGenerator = 1205,
        Line2OkInstantaneous = 600,
        Line2FailedInstantaneous = 601,
        Line2OkDelayed = 602,
        Line2FailedDelayed = 603,
        Line2StartingGenerator = 604,
        Line2StoppingGenerator = 605,
        /// <summary>
        /// Group 800 holds the reset, backup, reload and forcing operations, numbered 800 to 815.
        /// </summary>
        Line1ResettingMaintenanceHours = 800,
        Line2ResettingMaintenanceHours = 801,
        Line1ResettingMaintenanceOperations = 802,
        Line2ResettingMaintenanceOperations = 803,
        ResettingGenericCounters = 804,
        ResettingLimits = 805,
        ResettingLineHours = 806,
        ResettingBreakerHours = 807,
        ResettingBreakerOperations = 808,
        ResettingEventList = 809,
        ResettingDefaultParameters = 810,
        SavingParametersInBackupMemory = 811,
        ReloadingParametersFromBackupMemory = 812,
        ForcingIO = 813,
        ResettingA03_A04Alarms = 814,
        SimulatingLineFailure = 815,
        UserPasswordProvided = 900,
        AdvancedPasswordProvided = 901,
        RemotePasswordProvided = 902,
        ExpansionModuleTypeChanged = 1000,
        OperativeModeSetToOff = 1100,
        OperativeModeSetToMan = 1101,
        OperativeModeSetToAuto = 1102,
        OperativeModeSetToTest = 1103,
        OperativeModeSetToAutExit = 1104,
        Line1SourceFrequencyWentHigh = 1300,
        Line1SourceFrequencyWentLow = 1301,
        Line2SourceFrequencyWentHigh = 1400,
        Line2SourceFrequencyWentLow = 1401,
        Line1GeneratorStartedManually = 1500,
        Line1GeneratorStoppedManually = 1501,
        Line2GeneratorStartedManually = 1502,
        Line2GeneratorStoppedManually = 1503,
        /// <summary>
        /// Voltage events follow the same pattern at 1600 and 1700, and breaker events do at 1800
        /// and 1900.
        /// </summary>
        Line1VoltageGetsWithinLimits = 1600,
        Line1VoltageGetsOutOfLimits = 1601,
        Line1VoltageWentHigh = 1602,
        Line1VoltageWentLow = 1603,
        Line1PhaseLoss = 1604,
        Line1Symmetry = 1605,
        Line2VoltageGetsWithinLimits = 1700,
        Line2VoltageGetsOutOfLimits = 1701,
        Line2VoltageWentHigh = 1702,
        Line2VoltageWentLow = 1703,
        Line2PhaseLoss = 1704,
        Line2Symmetry = 1705,
        Breaker1Closed = 1800,
        Breaker1Opened = 1801,
        Breaker2Closed = 1900,
        Breaker2Opened = 1901,
        AllBreakersOpened = 2000,
        TestBegin = 2100,
        TestEnd = 2101,
        TestEnable = 2102,
        TestDisable = 2103,
        GeneratorStarting = 2200,
        GeneratorStopping = 2201,
        TransferToSecondaryLineStarting = 2202,
        TransferToSecondaryLineStopping = 2203,
        AccessingSetupMenu = 2300,
        /// <summary>
        /// 2301 is unassigned between the two menu access codes.
        /// </summary>
        AccessingRtcMenu = 2302,
        StartingSimulation = 2500,
        StoppingSimulation = 2501,
        EnablingKeypadLock = 2600,
        DisablingKeypadLock = 2601
    }
}
