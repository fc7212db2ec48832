using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Siemens.Automation.PMC.Business.Devices.BDS
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class BDSMessages
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal BDSMessages()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Siemens.Automation.PMC.Business.Devices.BDS.BDSMessages", typeof(BDSMessages).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static string Get(string name)
        {
            return ResourceManager.GetString(name, resourceCulture);
        }

        internal static string ArcFlashModeActive { get { return Get("ArcFlashModeActive"); } }
        internal static string ArcFlashModeActiveInactive { get { return Get("ArcFlashModeActiveInactive"); } }
        internal static string ArcFlashModeAFBState { get { return Get("ArcFlashModeAFBState"); } }
        internal static string ArcFlashModeInactive { get { return Get("ArcFlashModeInactive"); } }
        internal static string ArcFlashModeInactiveActive { get { return Get("ArcFlashModeInactiveActive"); } }
        internal static string ArcFlashModeParameter { get { return Get("ArcFlashModeParameter"); } }
        internal static string EventArcFlashProtectionChanged { get { return Get("EventArcFlashProtectionChanged"); } }
        internal static string EventArcFlashProtectionRemainsActive { get { return Get("EventArcFlashProtectionRemainsActive"); } }
        internal static string EventArcFlashProtectionRemainsInactive { get { return Get("EventArcFlashProtectionRemainsInactive"); } }
        internal static string EventBreakdownAuxiliaryPower { get { return Get("EventBreakdownAuxiliaryPower"); } }
        internal static string EventBreakdownCommunicationPower { get { return Get("EventBreakdownCommunicationPower"); } }
        internal static string EventBreakerActivated { get { return Get("EventBreakerActivated"); } }
        internal static string EventBreakerActivatedWithId { get { return Get("EventBreakerActivatedWithId"); } }
        internal static string EventBreakerConfigConfirm { get { return Get("EventBreakerConfigConfirm"); } }
        internal static string EventBreakerConfigExclude { get { return Get("EventBreakerConfigExclude"); } }
        internal static string EventBreakerConfigExcludeWithId { get { return Get("EventBreakerConfigExcludeWithId"); } }
        internal static string EventBreakerConfigInclude { get { return Get("EventBreakerConfigInclude"); } }
        internal static string EventBreakerConfigIncludeWithId { get { return Get("EventBreakerConfigIncludeWithId"); } }
        internal static string EventBreakerConfigInvalid { get { return Get("EventBreakerConfigInvalid"); } }
        internal static string EventBreakerDeactivated { get { return Get("EventBreakerDeactivated"); } }
        internal static string EventBreakerDeactivatedWithId { get { return Get("EventBreakerDeactivatedWithId"); } }
        internal static string EventBreakerImageAdded { get { return Get("EventBreakerImageAdded"); } }
        internal static string EventBreakerImageAddedWithId { get { return Get("EventBreakerImageAddedWithId"); } }
        internal static string EventBreakerImageDeleted { get { return Get("EventBreakerImageDeleted"); } }
        internal static string EventBreakerImageDeletedWithId { get { return Get("EventBreakerImageDeletedWithId"); } }
        internal static string EventBreakerSwitchedOff { get { return Get("EventBreakerSwitchedOff"); } }
        internal static string EventBreakerSwitchedOn { get { return Get("EventBreakerSwitchedOn"); } }
        internal static string EventComEstablished { get { return Get("EventComEstablished"); } }
        internal static string EventConfigurationChanged { get { return Get("EventConfigurationChanged"); } }
        internal static string EventDeviceStart { get { return Get("EventDeviceStart"); } }
        internal static string EventDeviceTimeChanged { get { return Get("EventDeviceTimeChanged"); } }
        internal static string EventDeviceTimeSyncFailed { get { return Get("EventDeviceTimeSyncFailed"); } }
        internal static string EventDeviceUpdateModeEntered { get { return Get("EventDeviceUpdateModeEntered"); } }
        internal static string EventDeviceUpdateModeLeftAborted { get { return Get("EventDeviceUpdateModeLeftAborted"); } }
        internal static string EventDeviceUpdateModeLeftConfirmed { get { return Get("EventDeviceUpdateModeLeftConfirmed"); } }
        internal static string EventDipsUnknownBlock { get { return Get("EventDipsUnknownBlock"); } }
        internal static string EventDrawOutPositionChanged { get { return Get("EventDrawOutPositionChanged"); } }
        internal static string EventHkiCom060Overcurrent { get { return Get("EventHkiCom060Overcurrent"); } }
        internal static string EventHkiCom800CrcFwFail { get { return Get("EventHkiCom800CrcFwFail"); } }
        internal static string EventLimitViolationLowerThreshold { get { return Get("EventLimitViolationLowerThreshold"); } }
        internal static string EventLimitViolationLowerThresholdEnd { get { return Get("EventLimitViolationLowerThresholdEnd"); } }
        internal static string EventLimitViolationUpperThreshold { get { return Get("EventLimitViolationUpperThreshold"); } }
        internal static string EventLimitViolationUpperThresholdEnd { get { return Get("EventLimitViolationUpperThresholdEnd"); } }
        internal static string EventResetEventLog { get { return Get("EventResetEventLog"); } }
        internal static string EventResetExtremaAll { get { return Get("EventResetExtremaAll"); } }
        internal static string EventResetExtremaOne { get { return Get("EventResetExtremaOne"); } }
        internal static string EventResetToFactorySettings { get { return Get("EventResetToFactorySettings"); } }
        internal static string EventResetWithoutCommunication { get { return Get("EventResetWithoutCommunication"); } }
        internal static string EventTripRcdIdn { get { return Get("EventTripRcdIdn"); } }
        internal static string EventTripRcdTestBtn { get { return Get("EventTripRcdTestBtn"); } }
        internal static string EventTripRcdTestRemote { get { return Get("EventTripRcdTestRemote"); } }
        internal static string EventTripRcdTestRemoteCom { get { return Get("EventTripRcdTestRemoteCom"); } }
        internal static string EventUndervoltageAuxiliaryPower { get { return Get("EventUndervoltageAuxiliaryPower"); } }
        internal static string EventUndervoltageCommunicationPower { get { return Get("EventUndervoltageCommunicationPower"); } }
        internal static string UnknownBreakerId { get { return Get("UnknownBreakerId"); } }
    }
}
