namespace Siemens.Automation.PMC.Business.Devices {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ATC6x00Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ATC6x00Messages() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Siemens.Automation.PMC.Business.Devices._Helpers.Atc6x00.ATC6x00Messages", typeof(ATC6x00Messages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AccessingRtcMenu {
            get {
                return ResourceManager.GetString("AccessingRtcMenu", resourceCulture);
            }
        }
        
        internal static string AccessingSetupMenu {
            get {
                return ResourceManager.GetString("AccessingSetupMenu", resourceCulture);
            }
        }
        
        internal static string AdvancedPasswordProvided {
            get {
                return ResourceManager.GetString("AdvancedPasswordProvided", resourceCulture);
            }
        }
        
        internal static string AlarmBegin {
            get {
                return ResourceManager.GetString("AlarmBegin", resourceCulture);
            }
        }
        
        internal static string AlarmEnd {
            get {
                return ResourceManager.GetString("AlarmEnd", resourceCulture);
            }
        }
        
        internal static string AlarmInserted {
            get {
                return ResourceManager.GetString("AlarmInserted", resourceCulture);
            }
        }
        
        internal static string AlarmReset {
            get {
                return ResourceManager.GetString("AlarmReset", resourceCulture);
            }
        }
        
        internal static string AllBreakersOpened {
            get {
                return ResourceManager.GetString("AllBreakersOpened", resourceCulture);
            }
        }
        
        internal static string ATCPowerOff {
            get {
                return ResourceManager.GetString("ATCPowerOff", resourceCulture);
            }
        }
        
        internal static string ATCPowerOn {
            get {
                return ResourceManager.GetString("ATCPowerOn", resourceCulture);
            }
        }
        
        internal static string ATCReboot {
            get {
                return ResourceManager.GetString("ATCReboot", resourceCulture);
            }
        }
        
        internal static string Breaker1Closed {
            get {
                return ResourceManager.GetString("Breaker1Closed", resourceCulture);
            }
        }
        
        internal static string Breaker1Opened {
            get {
                return ResourceManager.GetString("Breaker1Opened", resourceCulture);
            }
        }
        
        internal static string Breaker2Closed {
            get {
                return ResourceManager.GetString("Breaker2Closed", resourceCulture);
            }
        }
        
        internal static string Breaker2Opened {
            get {
                return ResourceManager.GetString("Breaker2Opened", resourceCulture);
            }
        }
        
        internal static string DisablingKeypadLock {
            get {
                return ResourceManager.GetString("DisablingKeypadLock", resourceCulture);
            }
        }
        
        internal static string EnablingKeypadLock {
            get {
                return ResourceManager.GetString("EnablingKeypadLock", resourceCulture);
            }
        }
        
        internal static string ExpansionModuleTypeChanged {
            get {
                return ResourceManager.GetString("ExpansionModuleTypeChanged", resourceCulture);
            }
        }
        
        internal static string ForcingIO {
            get {
                return ResourceManager.GetString("ForcingIO", resourceCulture);
            }
        }
        
        internal static string GeneratorStarting {
            get {
                return ResourceManager.GetString("GeneratorStarting", resourceCulture);
            }
        }
        
        internal static string GeneratorStopping {
            get {
                return ResourceManager.GetString("GeneratorStopping", resourceCulture);
            }
        }
        
        internal static string LimitsOff {
            get {
                return ResourceManager.GetString("LimitsOff", resourceCulture);
            }
        }
        
        internal static string LimitsOn {
            get {
                return ResourceManager.GetString("LimitsOn", resourceCulture);
            }
        }
        
        internal static string Line1FailedDelayed {
            get {
                return ResourceManager.GetString("Line1FailedDelayed", resourceCulture);
            }
        }
        
        internal static string Line1FailedInstantaneous {
            get {
                return ResourceManager.GetString("Line1FailedInstantaneous", resourceCulture);
            }
        }
        
        internal static string Line1GeneratorStartedManually {
            get {
                return ResourceManager.GetString("Line1GeneratorStartedManually", resourceCulture);
            }
        }
        
        internal static string Line1GeneratorStoppedManually {
            get {
                return ResourceManager.GetString("Line1GeneratorStoppedManually", resourceCulture);
            }
        }
        
        internal static string Line1OkDelayed {
            get {
                return ResourceManager.GetString("Line1OkDelayed", resourceCulture);
            }
        }
        
        internal static string Line1OkInstantaneous {
            get {
                return ResourceManager.GetString("Line1OkInstantaneous", resourceCulture);
            }
        }
        
        internal static string Line1PhaseLoss {
            get {
                return ResourceManager.GetString("Line1PhaseLoss", resourceCulture);
            }
        }
        
        internal static string Line1ResettingMaintenanceHours {
            get {
                return ResourceManager.GetString("Line1ResettingMaintenanceHours", resourceCulture);
            }
        }
        
        internal static string Line1ResettingMaintenanceOperations {
            get {
                return ResourceManager.GetString("Line1ResettingMaintenanceOperations", resourceCulture);
            }
        }
        
        internal static string Line1SourceFrequencyWentHigh {
            get {
                return ResourceManager.GetString("Line1SourceFrequencyWentHigh", resourceCulture);
            }
        }
        
        internal static string Line1SourceFrequencyWentLow {
            get {
                return ResourceManager.GetString("Line1SourceFrequencyWentLow", resourceCulture);
            }
        }
        
        internal static string Line1StartingGenerator {
            get {
                return ResourceManager.GetString("Line1StartingGenerator", resourceCulture);
            }
        }
        
        internal static string Line1StoppingGenerator {
            get {
                return ResourceManager.GetString("Line1StoppingGenerator", resourceCulture);
            }
        }
        
        internal static string Line1Symmetry {
            get {
                return ResourceManager.GetString("Line1Symmetry", resourceCulture);
            }
        }
        
        internal static string Line1VoltageGetsOutOfLimits {
            get {
                return ResourceManager.GetString("Line1VoltageGetsOutOfLimits", resourceCulture);
            }
        }
        
        internal static string Line1VoltageGetsWithinLimits {
            get {
                return ResourceManager.GetString("Line1VoltageGetsWithinLimits", resourceCulture);
            }
        }
        
        internal static string Line1VoltageWentHigh {
            get {
                return ResourceManager.GetString("Line1VoltageWentHigh", resourceCulture);
            }
        }
        
        internal static string Line1VoltageWentLow {
            get {
                return ResourceManager.GetString("Line1VoltageWentLow", resourceCulture);
            }
        }
        
        internal static string Line2FailedDelayed {
            get {
                return ResourceManager.GetString("Line2FailedDelayed", resourceCulture);
            }
        }
        
        internal static string Line2FailedInstantaneous {
            get {
                return ResourceManager.GetString("Line2FailedInstantaneous", resourceCulture);
            }
        }
        
        internal static string Line2GeneratorStartedManually {
            get {
                return ResourceManager.GetString("Line2GeneratorStartedManually", resourceCulture);
            }
        }
        
        internal static string Line2GeneratorStoppedManually {
            get {
                return ResourceManager.GetString("Line2GeneratorStoppedManually", resourceCulture);
            }
        }
        
        internal static string Line2OkDelayed {
            get {
                return ResourceManager.GetString("Line2OkDelayed", resourceCulture);
            }
        }
        
        internal static string Line2OkInstantaneous {
            get {
                return ResourceManager.GetString("Line2OkInstantaneous", resourceCulture);
            }
        }
        
        internal static string Line2PhaseLoss {
            get {
                return ResourceManager.GetString("Line2PhaseLoss", resourceCulture);
            }
        }
        
        internal static string Line2ResettingMaintenanceHours {
            get {
                return ResourceManager.GetString("Line2ResettingMaintenanceHours", resourceCulture);
            }
        }
        
        internal static string Line2ResettingMaintenanceOperations {
            get {
                return ResourceManager.GetString("Line2ResettingMaintenanceOperations", resourceCulture);
            }
        }
        
        internal static string Line2SourceFrequencyWentHigh {
            get {
                return ResourceManager.GetString("Line2SourceFrequencyWentHigh", resourceCulture);
            }
        }
        
        internal static string Line2SourceFrequencyWentLow {
            get {
                return ResourceManager.GetString("Line2SourceFrequencyWentLow", resourceCulture);
            }
        }
        
        internal static string Line2StartingGenerator {
            get {
                return ResourceManager.GetString("Line2StartingGenerator", resourceCulture);
            }
        }
        
        internal static string Line2StoppingGenerator {
            get {
                return ResourceManager.GetString("Line2StoppingGenerator", resourceCulture);
            }
        }
        
        internal static string Line2Symmetry {
            get {
                return ResourceManager.GetString("Line2Symmetry", resourceCulture);
            }
        }
        
        internal static string Line2VoltageGetsOutOfLimits {
            get {
                return ResourceManager.GetString("Line2VoltageGetsOutOfLimits", resourceCulture);
            }
        }
        
        internal static string Line2VoltageGetsWithinLimits {
            get {
                return ResourceManager.GetString("Line2VoltageGetsWithinLimits", resourceCulture);
            }
        }
        
        internal static string Line2VoltageWentHigh {
            get {
                return ResourceManager.GetString("Line2VoltageWentHigh", resourceCulture);
            }
        }
        
        internal static string Line2VoltageWentLow {
            get {
                return ResourceManager.GetString("Line2VoltageWentLow", resourceCulture);
            }
        }
        
        internal static string OperativeModeSetToAutExit {
            get {
                return ResourceManager.GetString("OperativeModeSetToAutExit", resourceCulture);
            }
        }
        
        internal static string OperativeModeSetToAuto {
            get {
                return ResourceManager.GetString("OperativeModeSetToAuto", resourceCulture);
            }
        }
        
        internal static string OperativeModeSetToMan {
            get {
                return ResourceManager.GetString("OperativeModeSetToMan", resourceCulture);
            }
        }
        
        internal static string OperativeModeSetToOff {
            get {
                return ResourceManager.GetString("OperativeModeSetToOff", resourceCulture);
            }
        }
        
        internal static string OperativeModeSetToTest {
            get {
                return ResourceManager.GetString("OperativeModeSetToTest", resourceCulture);
            }
        }
        
        internal static string ReloadingParametersFromBackupMemory {
            get {
                return ResourceManager.GetString("ReloadingParametersFromBackupMemory", resourceCulture);
            }
        }
        
        internal static string RemotePasswordProvided {
            get {
                return ResourceManager.GetString("RemotePasswordProvided", resourceCulture);
            }
        }
        
        internal static string RemoteVariablesOff {
            get {
                return ResourceManager.GetString("RemoteVariablesOff", resourceCulture);
            }
        }
        
        internal static string RemoteVariablesOn {
            get {
                return ResourceManager.GetString("RemoteVariablesOn", resourceCulture);
            }
        }
        
        internal static string ResettingA03_A04_A05Alarms {
            get {
                return ResourceManager.GetString("ResettingA03_A04_A05Alarms", resourceCulture);
            }
        }
        
        internal static string ResettingA03_A04Alarms {
            get {
                return ResourceManager.GetString("ResettingA03_A04Alarms", resourceCulture);
            }
        }
        
        internal static string ResettingBreaker1Hours {
            get {
                return ResourceManager.GetString("ResettingBreaker1Hours", resourceCulture);
            }
        }
        
        internal static string ResettingBreaker1Operations {
            get {
                return ResourceManager.GetString("ResettingBreaker1Operations", resourceCulture);
            }
        }
        
        internal static string ResettingBreaker2Hours {
            get {
                return ResourceManager.GetString("ResettingBreaker2Hours", resourceCulture);
            }
        }
        
        internal static string ResettingBreaker2Operations {
            get {
                return ResourceManager.GetString("ResettingBreaker2Operations", resourceCulture);
            }
        }
        
        internal static string ResettingBreakerHours {
            get {
                return ResourceManager.GetString("ResettingBreakerHours", resourceCulture);
            }
        }
        
        internal static string ResettingBreakerOperations {
            get {
                return ResourceManager.GetString("ResettingBreakerOperations", resourceCulture);
            }
        }
        
        internal static string ResettingDefaultParameters {
            get {
                return ResourceManager.GetString("ResettingDefaultParameters", resourceCulture);
            }
        }
        
        internal static string ResettingEventList {
            get {
                return ResourceManager.GetString("ResettingEventList", resourceCulture);
            }
        }
        
        internal static string ResettingGenericCounters {
            get {
                return ResourceManager.GetString("ResettingGenericCounters", resourceCulture);
            }
        }
        
        internal static string ResettingLimits {
            get {
                return ResourceManager.GetString("ResettingLimits", resourceCulture);
            }
        }
        
        internal static string ResettingLine1Hours {
            get {
                return ResourceManager.GetString("ResettingLine1Hours", resourceCulture);
            }
        }
        
        internal static string ResettingLine2Hours {
            get {
                return ResourceManager.GetString("ResettingLine2Hours", resourceCulture);
            }
        }
        
        internal static string ResettingLineHours {
            get {
                return ResourceManager.GetString("ResettingLineHours", resourceCulture);
            }
        }
        
        internal static string SavingParametersInBackupMemory {
            get {
                return ResourceManager.GetString("SavingParametersInBackupMemory", resourceCulture);
            }
        }
        
        internal static string SerialRemoteCommunicationStarted {
            get {
                return ResourceManager.GetString("SerialRemoteCommunicationStarted", resourceCulture);
            }
        }
        
        internal static string SerialRemoteCommunicationStopped {
            get {
                return ResourceManager.GetString("SerialRemoteCommunicationStopped", resourceCulture);
            }
        }
        
        internal static string SimulatingLineFailure {
            get {
                return ResourceManager.GetString("SimulatingLineFailure", resourceCulture);
            }
        }
        
        internal static string StartingSimulation {
            get {
                return ResourceManager.GetString("StartingSimulation", resourceCulture);
            }
        }
        
        internal static string StoppingSimulation {
            get {
                return ResourceManager.GetString("StoppingSimulation", resourceCulture);
            }
        }
        
        internal static string TestBegin {
            get {
                return ResourceManager.GetString("TestBegin", resourceCulture);
            }
        }
        
        internal static string TestDisable {
            get {
                return ResourceManager.GetString("TestDisable", resourceCulture);
            }
        }
        
        internal static string TestEnable {
            get {
                return ResourceManager.GetString("TestEnable", resourceCulture);
            }
        }
        
        internal static string TestEnd {
            get {
                return ResourceManager.GetString("TestEnd", resourceCulture);
            }
        }
        
        internal static string TieBreakerClosed {
            get {
                return ResourceManager.GetString("TieBreakerClosed", resourceCulture);
            }
        }
        
        internal static string TieBreakerOpened {
            get {
                return ResourceManager.GetString("TieBreakerOpened", resourceCulture);
            }
        }
        
        internal static string TransferToSecondaryLineStarting {
            get {
                return ResourceManager.GetString("TransferToSecondaryLineStarting", resourceCulture);
            }
        }
        
        internal static string TransferToSecondaryLineStopping {
            get {
                return ResourceManager.GetString("TransferToSecondaryLineStopping", resourceCulture);
            }
        }
        
        internal static string UserPasswordProvided {
            get {
                return ResourceManager.GetString("UserPasswordProvided", resourceCulture);
            }
        }
    }
}
