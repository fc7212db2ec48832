/*
 * Represents one breaker-switched record of a device message log. The byte constructor parses a
 * fixed-layout record, GetBinary writes the same fields back in the same order with the stored CRC
 * appended, and VerifyCrc checks that re-serialized block. The IMessageLogEntry members present
 * the record as an information message whose text depends only on the StateOn flag and whose time
 * is converted into the chosen zone.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils;
using System; 
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public class SwitchLogEntry : IMessageLogEntry
    {
        /// <summary>
        /// Null until a zone is assigned; the TimeZoneInfo property then falls back to the local
        /// zone.
        /// </summary>
        private TimeZoneInfo            m_TimeZoneInfo;

        #region Properties
        public SnGTimestamp             Timestamp  { get; set; }
        public SwitchLogFlags           Flags      { get; set; }
        public OID                      OID        { get; set; }
        public UInt16                   CRC        { get; set; }
        #endregion Properties

        #region IMessageLogEntry Members
        string IMessageLogEntry.Category
        {
            get { return SnGEventFactory.GetEventCategoryText(EventId.BreakerSwitched); }
        }

        public Int32 EventID
        {
            get { return EventId.BreakerSwitched.ToUShort(); }
        }

        DateTime IMessageLogEntry.DateTime
        {
            get
            {
                // The device timestamp is converted into the zone from the TimeZoneInfo property,
                // so assigning a new zone changes the time returned by every later read.
                return TimeZoneInfo.ConvertTime(Timestamp.ToDateTime(), TimeZoneInfo);
            }
        }

        DateTimeState IMessageLogEntry.DateTimeState
        {
            get { return DateTimeState.Valid; }
        }

        public TimeZoneInfo TimeZoneInfo
        {
            get { return m_TimeZoneInfo ?? TimeZoneInfo.Local; }
            set { m_TimeZoneInfo = value; }
        }

        PropertyGridProperties IMessageLogEntry.Details
        {
            get
            {
                return null;
            }
        }

        OID IMessageLogEntry.OID
        {
            get
            {
                return OID;
            }
        }

        string IMessageLogEntry.Text
        {
            get
            {
                // Only the StateOn bit of Flags chooses between the two texts; other flag bits do
                // not change the text.
                return SnGEvent.GetTextBreakerSwitched((Flags & SwitchLogFlags.StateOn) != 0);
            }
        }

        MessageLogType IMessageLogEntry.Type
        {
            get { return MessageLogType.Information; }
        }
        #endregion IMessageLogEntry Members

        public SwitchLogEntry()
        {
            // Only OID is given a value here; Timestamp, Flags and CRC are not set by this
            // constructor.
            OID = new Business.OID(0);
        }

        /// <summary>
        /// Layout is timestamp (little-endian), 4 flag bytes, 2 OID bytes, then 2 CRC bytes stored
        /// big-endian.
        /// </summary>
        public SwitchLogEntry(byte[] content, int offset = 0)
        {
            int currentOffset = offset;

            this.Timestamp = new Business.Properties.SnGTimestamp(content, currentOffset, Endianess.LittleEndian);
            // The timestamp reports its own size, so the flag, OID and CRC offsets move with it.
            currentOffset += this.Timestamp.GetSize();

            this.Flags = (SwitchLogFlags)BitConverter.ToUInt32(content, currentOffset);
            currentOffset += 4;

            this.OID = new Business.OID(BitConverter.ToUInt16(content, currentOffset));
            currentOffset += 2;

            // Reversing the two bytes turns the big-endian CRC into the little-endian order that
            // BitConverter expects on little-endian machines.
            this.CRC = BitConverter.ToUInt16(content.Skip(currentOffset).Take(2).Reverse().ToArray(), 0);
        }

        public void ApplyResources(Device device)
        {
        }

        public IEnumerable<byte> GetBinary()
        {
            // Field order and byte order mirror the byte constructor: little-endian timestamp,
            // flags and OID, then the CRC bytes reversed back to big-endian.
            return Timestamp.GetBinary(Endianess.LittleEndian)
                .Concat(BitConverter.GetBytes((UInt32)Flags))
                .Concat(BitConverter.GetBytes((UInt16)OID.Value))
                .Concat(BitConverter.GetBytes(this.CRC).Reverse());
        }

        public void VerifyCrc()
        {
            // The record passes only when the CRC16 over its bytes with the stored CRC appended is
            // zero; any other result throws.
            if (Crc16.Calculate(GetBinary().ToArray()) != 0)
            {
                throw new System.IO.InvalidDataException();
            }
        }
    }
}
