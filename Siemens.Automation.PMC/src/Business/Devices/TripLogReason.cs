namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Reason byte of a breaker trip: the causation in the low five bits, the conductor in the
    /// high three bits. The byte is kept as read, so GetBinary gives back the same byte.
    /// </summary>
    public class TripLogReason
    {
        public enum CausationType : byte
        {
            NoTrip = 0,
            TripInstantaneous = 1,
            TripShortTime = 2,
            TripLongTime = 3,
            TripLongTimeNeutralConductor = 4,
            TripGroundFault = 5,
            TripRCD = 6,
            TripMPPhaseLoss = 7,
            TripReasonUnknown = 8,
            TripMPUnderLoadProtection = 9,
            TripMPBlockingProtection = 10,
            TripOvertemperature = 11,
            TripTransformerTestTrip = 12,
            TripRCDTestButton = 13,
            TripRCDRemoteTest = 14,
            TripMPLongTime = 15,
            TripELISALongTime = 16,
            TripRCDRemoteTestCommunication = 17,
            TripELISALongTimeNeutralConductor = 18,
            TripInstantaneousARCFlashMode = 19,
            TripGroundFaultARCFlashMode = 20,
            TripDirectedShortTimeForward = 21,
            TripDirectedShortTimeBackward = 22,
            TripGFClassX = 23,
            TripReversePower = 24,
            TripSetpoints = 25
        }

        public enum ConductorType : byte
        {
            NoConductor = 0,
            L1Conductor = 1,
            L2Conductor = 2,
            L3Conductor = 3,
            NConductor = 4,
            U12_THD12 = 5,
            U23_THD23 = 6,
            U31_THD31 = 7
        }

        private readonly byte m_Value;

        public TripLogReason()
        {
        }

        public TripLogReason(byte value)
        {
            m_Value = value;
        }

        public CausationType Causation
        {
            get { return (CausationType)(m_Value & 0x1F); }
        }

        public ConductorType Conductor
        {
            get { return (ConductorType)(m_Value >> 5); }
        }

        public byte[] GetBinary()
        {
            return new byte[] { m_Value };
        }
    }
}
