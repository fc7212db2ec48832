/*
 * Holds one message-log record, read from or written to a big-endian byte layout, and exposes it
 * to the message-log view through IMessageLogEntry. The byte constructor reads the fields in a
 * fixed order and hands the remaining bytes to MessageLogEscortValues, whose parameter sizes
 * depend on the event ID, so ID must be parsed before the escort values. GetBinary writes the same
 * fields back in the same order. Category, text, severity and time state are derived from the
 * Flags bits and from SnGEventFactory. A linked reference entry supplies details and, for breaker
 * trips, the supplement state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    [DebuggerDisplay("{OID},{Timestamp.ToDateTime()}")]
    public class MessageLogEntry : IMessageLogEntry
    {
        #region Properties

        public OID OID { get; set; }

        public UInt32 Reference { get; set; }

        public IMessageLogEntry ReferenceEntry { get; set; }

        public SnGTimestamp Timestamp { get; set; }

        public MessageLogFlags Flags { get; set; }

        public UInt16 Context { get; set; }

        public EventId ID { get; set; }

        public byte Source { get; set; }

        public MessageLogEscortValues EscortValues { get; set; }

        #endregion

        #region IMessageLogEntry

        string IMessageLogEntry.Category
        {
            get { return SnGEventFactory.GetEventCategoryText(this.ID); }
        }

        /// <summary>
        /// Serializes the event ID and reads its first two bytes back as a big-endian unsigned
        /// 16-bit number.
        /// </summary>
        public int EventID => BigEndianConverter.ToUInt16(this.ID.GetBinary().ToArray(), 0);

        DateTime IMessageLogEntry.DateTime
        {
            // The stored timestamp is converted into the local time zone given by TimeZoneInfo
            // below before it is shown.
            get { return TimeZoneInfo.ConvertTime(this.Timestamp.ToDateTime(), TimeZoneInfo); }
        }

        public TimeZoneInfo TimeZoneInfo => TimeZoneInfo.Local;

        DateTimeState IMessageLogEntry.DateTimeState
        {
            get
            {
                // A breaker-trip entry also counts as a supplement when the entry it references is
                // one, even if its own flag bit is clear.
                var supplement = this.Flags.IsSupplement;
                if (this.ID == EventId.BreakerTripped &&
                    this.ReferenceEntry != null)
                {
                    supplement |= this.ReferenceEntry.DateTimeState.IsSet(DateTimeState.Supplement);
                }

                // The combined state is checked first, because either single check below would
                // otherwise return before it. For example, an inaccurate supplement yields
                // InaccurateSupplement, not Inaccurate.
                if (this.Flags.IsInaccurate &&
                    supplement)
                {
                    return DateTimeState.InaccurateSupplement;
                }
                if (this.Flags.IsInaccurate)
                {
                    return DateTimeState.Inaccurate;
                }
                if (supplement)
                {
                    return DateTimeState.Supplement;
                }

                return DateTimeState.Valid;
            }
        }

        PropertyGridProperties IMessageLogEntry.Details
        {
            get
            {
                // This entry has no details of its own and shows those of the referenced entry, or
                // null when no reference has been set.
                if (this.ReferenceEntry != null)
                {
                    return this.ReferenceEntry.Details;
                }

                return null;
            }
        }

        OID IMessageLogEntry.OID => this.OID;

        string IMessageLogEntry.Text => SnGEventFactory.GetEvent(this.ID).GetText(this);

        MessageLogType IMessageLogEntry.Type
        {
            get
            {
                // Valency comes from the two-bit field of Flags, so one of the four listed values
                // is expected.
                switch (this.Flags.Valency)
                {
                    case MessageLogFlags.ValencyType.Information:

                        return MessageLogType.Information;
                    case MessageLogFlags.ValencyType.Warning:

                        return MessageLogType.Warning;
                    case MessageLogFlags.ValencyType.Alarm:

                        return MessageLogType.Alarm;
                    case MessageLogFlags.ValencyType.NotUsed:

                        // IMPL: Damit kann nichts anfangen. Daher behandeln wir das als Alarm.
                        return MessageLogType.Alarm;
                    default:

                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        #endregion

        #region Construction

        public MessageLogEntry()
        {
            // The default entry has OID 0 marked as MCCB, all flag bits zero (Information,
            // SystemEvent) and no escort values.
            this.OID = new OID(0) { MCCBOID = true };
            this.Flags = new MessageLogFlags();
            this.EscortValues = new MessageLogEscortValues();
        }

        public MessageLogEntry(byte[] content, bool mccbOID = true)
        {
            // Layout: OID 4 bytes, Reference 4, timestamp, Flags 2, Context 2, ID 2, Source 1,
            // then escort values. With an 8-byte timestamp, Flags start at byte 16 and the escort
            // values at byte 23.
            var offset = 0;

            this.OID = new OID(BigEndianConverter.ToUInt32(content, offset)) { MCCBOID = mccbOID };
            offset += 4;

            this.Reference = BigEndianConverter.ToUInt32(content, offset);
            offset += 4;

            this.Timestamp = new SnGTimestamp(BigEndianConverter.ToUInt32(content, offset), BigEndianConverter.ToUInt32(content, offset + 4));
            // The offset advances by the size the timestamp reports for itself, not by a fixed
            // count.
            offset += this.Timestamp.GetSize();

            this.Flags = new MessageLogFlags(BigEndianConverter.ToUInt16(content, offset));
            offset += 2;

            this.Context = BigEndianConverter.ToUInt16(content, offset);
            offset += 2;

            this.ID = new EventId(BigEndianConverter.ToUInt16(content, offset));
            offset += 2;

            this.Source = content[offset];
            offset += 1;

            // The escort values use this.ID to look up their parameter sizes, so ID has to be set
            // before this call.
            this.EscortValues = new MessageLogEscortValues(this.ID, content, offset);
        }

        #endregion

        #region Methods

        void IMessageLogEntry.ApplyResources(Device device)
        {
        }

        public IEnumerable<byte> GetBinary()
        {
            // Writes the fields in the same order the byte constructor reads them, so the output
            // can be parsed back by that constructor.
            return BigEndianConverter.GetBytes(this.OID.Value).Concat(BigEndianConverter.GetBytes(this.Reference)).
                        Concat(this.Timestamp.GetBinary(Endianess.BigEndian)).Concat(this.Flags.GetBinary()).
                        Concat(BigEndianConverter.GetBytes(this.Context)).Concat(this.ID.GetBinary()).Concat(new byte[] { this.Source }).
                        Concat(this.EscortValues.GetBinary());
        }

        public void SetReferenceEntry(IMessageLogEntry messageLogEntry)
        {
            this.ReferenceEntry = messageLogEntry;
        }

        #endregion
    }
}
