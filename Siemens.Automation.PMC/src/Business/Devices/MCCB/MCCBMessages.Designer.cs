using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Siemens.Automation.PMC.Business.Devices.MCCB
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class MCCBMessages
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal MCCBMessages()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Siemens.Automation.PMC.Business.Devices.MCCB.MCCBMessages", typeof(MCCBMessages).Assembly);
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

        internal static string CurrentGF { get { return Get("CurrentGF"); } }
        internal static string CurrentL1 { get { return Get("CurrentL1"); } }
        internal static string CurrentL2 { get { return Get("CurrentL2"); } }
        internal static string CurrentL3 { get { return Get("CurrentL3"); } }
        internal static string CurrentN { get { return Get("CurrentN"); } }
        internal static string L1Conductor { get { return Get("L1Conductor"); } }
        internal static string L2Conductor { get { return Get("L2Conductor"); } }
        internal static string L3Conductor { get { return Get("L3Conductor"); } }
        internal static string NConductor { get { return Get("NConductor"); } }
        internal static string TripLogReasonCausationTypeNoTrip { get { return Get("TripLogReasonCausationTypeNoTrip"); } }
        internal static string TripLogReasonCausationTypeNoTripIsTestTrip { get { return Get("TripLogReasonCausationTypeNoTripIsTestTrip"); } }
        internal static string TripLogReasonCausationTypeTripGroundFault { get { return Get("TripLogReasonCausationTypeTripGroundFault"); } }
        internal static string TripLogReasonCausationTypeTripGroundFaultARCFlashMode { get { return Get("TripLogReasonCausationTypeTripGroundFaultARCFlashMode"); } }
        internal static string TripLogReasonCausationTypeTripInstantaneous { get { return Get("TripLogReasonCausationTypeTripInstantaneous"); } }
        internal static string TripLogReasonCausationTypeTripInstantaneousARCFlashMode { get { return Get("TripLogReasonCausationTypeTripInstantaneousARCFlashMode"); } }
        internal static string TripLogReasonCausationTypeTripInstantaneousARCFlashModeIsTestTrip { get { return Get("TripLogReasonCausationTypeTripInstantaneousARCFlashModeIsTestTrip"); } }
        internal static string TripLogReasonCausationTypeTripInstantaneousIsTestTrip { get { return Get("TripLogReasonCausationTypeTripInstantaneousIsTestTrip"); } }
        internal static string TripLogReasonCausationTypeTripLongTime { get { return Get("TripLogReasonCausationTypeTripLongTime"); } }
        internal static string TripLogReasonCausationTypeTripLongTimeIsTestTrip { get { return Get("TripLogReasonCausationTypeTripLongTimeIsTestTrip"); } }
        internal static string TripLogReasonCausationTypeTripLongTimeNeutralConductor { get { return Get("TripLogReasonCausationTypeTripLongTimeNeutralConductor"); } }
        internal static string TripLogReasonCausationTypeTripMPBlockingProtection { get { return Get("TripLogReasonCausationTypeTripMPBlockingProtection"); } }
        internal static string TripLogReasonCausationTypeTripMPBlockingProtectionIsTestTrip { get { return Get("TripLogReasonCausationTypeTripMPBlockingProtectionIsTestTrip"); } }
        internal static string TripLogReasonCausationTypeTripMPLongTime { get { return Get("TripLogReasonCausationTypeTripMPLongTime"); } }
        internal static string TripLogReasonCausationTypeTripMPLongTimeIsTestTrip { get { return Get("TripLogReasonCausationTypeTripMPLongTimeIsTestTrip"); } }
        internal static string TripLogReasonCausationTypeTripMPPhaseLoss { get { return Get("TripLogReasonCausationTypeTripMPPhaseLoss"); } }
        internal static string TripLogReasonCausationTypeTripMPPhaseLossIsTestTrip { get { return Get("TripLogReasonCausationTypeTripMPPhaseLossIsTestTrip"); } }
        internal static string TripLogReasonCausationTypeTripMPUnderLoadProtection { get { return Get("TripLogReasonCausationTypeTripMPUnderLoadProtection"); } }
        internal static string TripLogReasonCausationTypeTripMPUnderLoadProtectionIsTestTrip { get { return Get("TripLogReasonCausationTypeTripMPUnderLoadProtectionIsTestTrip"); } }
        internal static string TripLogReasonCausationTypeTripOvertemperature { get { return Get("TripLogReasonCausationTypeTripOvertemperature"); } }
        internal static string TripLogReasonCausationTypeTripRCD { get { return Get("TripLogReasonCausationTypeTripRCD"); } }
        internal static string TripLogReasonCausationTypeTripRCDRemoteTest { get { return Get("TripLogReasonCausationTypeTripRCDRemoteTest"); } }
        internal static string TripLogReasonCausationTypeTripRCDRemoteTestCommunication { get { return Get("TripLogReasonCausationTypeTripRCDRemoteTestCommunication"); } }
        internal static string TripLogReasonCausationTypeTripRCDTestButton { get { return Get("TripLogReasonCausationTypeTripRCDTestButton"); } }
        internal static string TripLogReasonCausationTypeTripReasonUnknown { get { return Get("TripLogReasonCausationTypeTripReasonUnknown"); } }
        internal static string TripLogReasonCausationTypeTripReasonUnknownIsTestTrip { get { return Get("TripLogReasonCausationTypeTripReasonUnknownIsTestTrip"); } }
        internal static string TripLogReasonCausationTypeTripShortTime { get { return Get("TripLogReasonCausationTypeTripShortTime"); } }
        internal static string TripLogReasonCausationTypeTripShortTimeIsTestTrip { get { return Get("TripLogReasonCausationTypeTripShortTimeIsTestTrip"); } }
        internal static string TripLogReasonCausationTypeTripTransformerTestTripIsTestTrip { get { return Get("TripLogReasonCausationTypeTripTransformerTestTripIsTestTrip"); } }
        internal static string TripLogReasonCausationTypeUnknown { get { return Get("TripLogReasonCausationTypeUnknown"); } }
    }
}
