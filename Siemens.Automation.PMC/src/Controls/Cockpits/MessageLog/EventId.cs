/*
 * Wraps a 16-bit event code in an immutable value type and exposes the known codes as named static
 * instances for the message log. Codes are compared by value only, so two differently named
 * instances with the same number are equal under Equals and ==, and share a hash code. GetBinary
 * gives the code as bytes with the high byte first on a little-endian machine. ToString renders it
 * as a braced four-digit hex string. A default-constructed EventId holds 0 and so equals Invalid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Siemens.Automation.PMC.Controls.Cockpits.MessageLog.EventId;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    /// <summary>
    /// define all Events.
    /// </summary>
    public struct EventId
    {
        /// <summary>
        /// Invalid Event ID.
        /// </summary>
        public static EventId Invalid { get; } = new EventId(0);

        //Service Events:
        public static EventId DeviceUpdateModeEntered { get; } = new EventId(20);
        public static EventId DeviceUpdateModeLeft { get; } = new EventId(21);
        /// <summary>
        /// 199 is 0x00C7 and prints as {0x00c7}.
        /// </summary>
        public static EventId ComEstablished { get; } = new EventId(199);

        //Breaker Events:
        public static EventId BreakerSwitched { get; } = new EventId(20487);
        /// <summary>
        /// Breaker codes sit in the 0x50xx range: 20487 is 0x5007 and 20488 is 0x5008.
        /// </summary>
        public static EventId BreakerTripped { get; } = new EventId(20488);

        //DipsComEvents:
        public static EventId BreakdownAuxiliaryPower { get; } = new EventId(24576);
        /// <summary>
        /// This block runs from 0x6000 (24576) upward with gaps in between; the last entry, 24712,
        /// is 0x6088.
        /// </summary>
        public static EventId BreakdownCommunicationPower { get; } = new EventId(24577);
        public static EventId UndervoltageAuxiliaryPower { get; } = new EventId(24578);
        public static EventId UndervoltageCommunicationPower { get; } = new EventId(24579);
        public static EventId BreakerActivated { get; } = new EventId(24580);
        public static EventId BreakerDeactivated { get; } = new EventId(24581);
        public static EventId BreakerImageAdded { get; } = new EventId(24582);
        public static EventId BreakerConfigConfirm { get; } = new EventId(24585);
        public static EventId BreakerConfigExclude { get; } = new EventId(24586);
        public static EventId BreakerConfigInclude { get; } = new EventId(24587);
        public static EventId BreakerConfigInvalid { get; } = new EventId(24588);
        public static EventId ConfigurationChanged { get; } = new EventId(24590);
        public static EventId DeviceStart { get; } = new EventId(24592);
        public static EventId DeviceTimeChanged { get; } = new EventId(24593);
        public static EventId DeviceTimeSyncFailed { get; } = new EventId(24594);
        public static EventId DipsUnknownBlock { get; } = new EventId(24598);
        public static EventId LimitViolationLowerThreshold { get; } = new EventId(24606);
        public static EventId LimitViolationLowerThresholdEnd { get; } = new EventId(24607);
        public static EventId LimitViolationUpperThreshold { get; } = new EventId(24608);
        public static EventId LimitViolationUpperThresholdEnd { get; } = new EventId(24609);
        public static EventId ResetEventLog { get; } = new EventId(24612);
        public static EventId ResetExtrema { get; } = new EventId(24613);
        public static EventId ResetToFactorySettings { get; } = new EventId(24615);
        public static EventId ResetWithoutCommunication { get; } = new EventId(24616);
        public static EventId HkiCom800CrcFwFail { get; } = new EventId(24712);

        /// <summary>
        /// These four lie in the 0x30xx range, from 12484 (0x30C4) to 12491 (0x30CB); 0x30C7 to
        /// 0x30CA are not defined here.
        /// </summary>
        public static EventId TripRcdIdn { get; } = new EventId(12484);
        public static EventId TripRcdTestBtn { get; } = new EventId(12485);
        public static EventId TripRcdTestRemote { get; } = new EventId(12486);
        public static EventId TripRcdTestRemoteCom { get; } = new EventId(12491);

        /// <summary>
        /// Values here are not in ascending order: 0x60C9, 0x60DB and 0x60DC, then 20608 (0x5080),
        /// which is in the same 0x50xx range as the breaker codes.
        /// </summary>
        public static EventId BreakerImageDeleted { get; } = new EventId(24777);
        public static EventId DrawOutPositionChanged { get; } = new EventId(24795);
        public static EventId ArcFlashProtectionChanged { get; } = new EventId(24796);
        public static EventId HkiCom060OverCurrent { get; } = new EventId(20608);

        // Kapselungsklasse
        private readonly UInt16 _mId;

        /// <summary>
        /// Any ushort is accepted, including values with no named instance; the parenthesized form
        /// is a plain single-field assignment.
        /// </summary>
        public EventId(UInt16 id) => ( _mId ) = ( id );
        /// <summary>
        /// BitConverter emits the platform's byte order and Reverse flips it, so on a little-endian
        /// machine 24580 (0x6004) yields 0x60 then 0x04. The result is a lazily evaluated sequence;
        /// call ToArray to materialize it.
        /// </summary>
        public IEnumerable<byte> GetBinary() => ( BitConverter.GetBytes(_mId) ).Reverse();
        public ushort ToUShort() => _mId;
        /// <summary>
        /// The x4 format pads to four lowercase hex digits: 20488 becomes {0x5008} and 1 becomes
        /// {0x0001}.
        /// </summary>
        public override string ToString() => ( "{0x" ) + ( _mId.ToString("x4") ) + ( "}" );
        /// <summary>
        /// Equality looks only at the numeric code, not at which named property produced it.
        /// </summary>
        public bool Equals(EventId other) => _mId == other._mId;

        public override bool Equals(object obj)
        {
            // A null argument is never equal.
            if ( ReferenceEquals(null, obj) )
            {
                return false;
            }
            // A boxed value of any other type, such as a raw ushort with the same number, is not
            // equal.
            return ( obj is EventId ) && ( Equals((EventId) obj) );
        }

        /// <summary>
        /// Hashing the ushort keeps hash codes consistent with Equals, so EventId can serve as a
        /// dictionary or set key.
        /// </summary>
        public override int GetHashCode() => _mId.GetHashCode();

        /// <summary>
        /// Both operators delegate to the typed Equals, so they give the same answer as Equals for
        /// every pair of values.
        /// </summary>
        public static bool operator ==(EventId left, EventId right) => left.Equals(right);

        public static bool operator !=(EventId left, EventId right) => !left.Equals(right);

        /// <summary>
        /// This uppercase block reuses small codes from 0x01 upward, so DEVICE_TIME_CHANGED (1) is
        /// not equal to DeviceTimeChanged (24593).
        /// </summary>
        public static EventId DEVICE_TIME_CHANGED { get; } = new EventId(0x01);
        public static EventId RESET_ENERGY_COUNTER { get; } = new EventId(0x02);
        public static EventId FIRMWARE_UPDATE_STARTED_UNIT_ID { get; } = new EventId(0x03);
        public static EventId FIRMWARE_UPDATE_ABORTED_UNIT_ID { get; } = new EventId(0x04);
        public static EventId FIRMWARE_UPDATE_COMPLETED_UNIT_ID { get; } = new EventId(0x05);
        public static EventId DHCP_NETWORK_FAULT { get; } = new EventId(0x06);
        public static EventId LIMIT_VIOLATION_OPERATING_HOURS_LOADED_UPPER_THRESHOLD { get; } = new EventId(0x07);
        public static EventId LIMIT_VIOLATION_OPERATING_HOURS_UPPER_THRESHOLD { get; } = new EventId(0x08);
        public static EventId LIMIT_VIOLATION_MECH_OPERATING_CYCLES_UPPER_THRESHOLD { get; } = new EventId(0x09);
        public static EventId LIMIT_VIOLATION_TRIP_CYCLES_UPPER_THRESHOLD { get; } = new EventId(0x0A);

        public static EventId ENTER_LIMIT_VIOLATION_TEMPERATURE_UPPER_THRESHOLD { get; } = new EventId(0x0B);

        public static EventId ENTER_LIMIT_VIOLATION_I_L1_AVERAGE_OVERCURRENT_ALARM1_THRESHOLD { get; } = new EventId(0x0C);
        public static EventId ENTER_LIMIT_VIOLATION_I_L1_AVERAGE_OVERCURRENT_ALARM2_THRESHOLD { get; } = new EventId(0x0D);
        public static EventId ENTER_LIMIT_VIOLATION_I_L1_AVERAGE_UNDERCURRENT_ALARM1_THRESHOLD { get; } = new EventId(0x0E);
        public static EventId ENTER_LIMIT_VIOLATION_I_L1_AVERAGE_UNDERCURRENT_ALARM2_THRESHOLD { get; } = new EventId(0x0F);
        public static EventId ENTER_LIMIT_VIOLATION_U_L1_OVERVOLTAGE_ALARM1_THRESHOLD { get; } = new EventId(0x10);
        public static EventId ENTER_LIMIT_VIOLATION_U_L1_OVERVOLTAGE_ALARM2_THRESHOLD { get; } = new EventId(0x11);
        public static EventId ENTER_LIMIT_VIOLATION_U_L1_UNDERVOLTAGE_ALARM1_THRESHOLD { get; } = new EventId(0x12);
        public static EventId ENTER_LIMIT_VIOLATION_U_L1_UNDERVOLTAGE_ALARM2_THRESHOLD { get; } = new EventId(0x13);
        /// <summary>
        /// 0x14 is skipped, and each LEAVE code is nine above its ENTER counterpart, e.g. 0x0C to
        /// 0x15. 0x15 is 21, the same value as DeviceUpdateModeLeft, so those two instances compare
        /// equal and share a hash code.
        /// </summary>
        public static EventId LEAVE_LIMIT_VIOLATION_I_L1_AVERAGE_OVERCURRENT_ALARM1_THRESHOLD { get; } = new EventId(0x15);
        public static EventId LEAVE_LIMIT_VIOLATION_I_L1_AVERAGE_OVERCURRENT_ALARM2_THRESHOLD { get; } = new EventId(0x16);
        public static EventId LEAVE_LIMIT_VIOLATION_I_L1_AVERAGE_UNDERCURRENT_ALARM1_THRESHOLD { get; } = new EventId(0x17);
        public static EventId LEAVE_LIMIT_VIOLATION_I_L1_AVERAGE_UNDERCURRENT_ALARM2_THRESHOLD { get; } = new EventId(0x18);
        public static EventId LEAVE_LIMIT_VIOLATION_U_L1_OVERVOLTAGE_ALARM1_THRESHOLD { get; } = new EventId(0x19);
        public static EventId LEAVE_LIMIT_VIOLATION_U_L1_OVERVOLTAGE_ALARM2_THRESHOLD { get; } = new EventId(0x1A);
        public static EventId LEAVE_LIMIT_VIOLATION_U_L1_UNDERVOLTAGE_ALARM1_THRESHOLD { get; } = new EventId(0x1B);
        public static EventId LEAVE_LIMIT_VIOLATION_U_L1_UNDERVOLTAGE_ALARM2_THRESHOLD { get; } = new EventId(0x1C);
    }
}
