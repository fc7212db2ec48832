/*
 * Packs the header bits of a message-log entry into one 16-bit value and reads or writes them as
 * named properties. The top three bits are single flags: private (0x8000), supplement (0x4000) and
 * inaccurate (0x2000). Bits 11–12 hold the category and bits 9–10 the valency. For example, 0x4400
 * reads as a supplement with Valency 2 (Alarm) and Category SystemEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public class MessageLogFlags
    {
        #region Enumerations

        public enum CategoryType
        {
            SystemEvent = 0,
            OperatorControl = 1,
            HKI = 2,
            Reserved = 3
        }

        public enum ValencyType
        {
            Information = 0,
            Warning = 1,
            Alarm = 2,
            NotUsed = 3
        }

        #endregion

        #region Private

        private ushort m_Value;

        #endregion

        #region Properties

        public bool IsPrivate
        {
            get { return this.GetBoolValue(0x8000); }
            set { this.SetValue(value, 0x8000); }
        }

        public bool IsSupplement
        {
            get { return this.GetBoolValue(0x4000); }
            set { this.SetValue(value, 0x4000); }
        }

        public bool IsInaccurate
        {
            get { return this.GetBoolValue(0x2000); }
            set { this.SetValue(value, 0x2000); }
        }

        public CategoryType Category
        {
            // The field is masked and then shifted down, so 0x1800 becomes a value from 0 to 3.
            get { return (CategoryType)(this.GetValue(0x1800) >> 11); }
            set { this.SetValue((int)value, 0x1800, 11); }
        }

        public ValencyType Valency
        {
            get { return (ValencyType)(this.GetValue(0x600) >> 9); }
            set { this.SetValue((int)value, 0x600, 9); }
        }

        #endregion

        #region Construction

        public MessageLogFlags()
        {

        }

        public MessageLogFlags(ushort flags)
        {
            this.m_Value = flags;
        }

        #endregion

        #region Methods

        public IEnumerable<byte> GetBinary()
        {
            // Reversing the bytes from BitConverter gives big-endian order on a little-endian
            // host, which matches the BigEndianConverter read in MessageLogEntry.
            return BitConverter.GetBytes(this.m_Value).Reverse();
        }

        private int GetValue(int bitMask)
        {
            return this.m_Value & bitMask;
        }

        private bool GetBoolValue(int bitMask)
        {
            return this.GetValue(bitMask) != 0;
        }

        private void SetValue(bool value, int bitMask)
        {
            // Sets or clears only the masked bits and leaves all other flags unchanged.
            this.m_Value = (ushort)(value ? (this.m_Value | bitMask) : (this.m_Value & ~bitMask));
        }

        private void SetValue(int value, int bitMask, int shift)
        {
            // Clears the field, then ORs in the shifted value. The value is not masked, so it has
            // to fit the field; the two-bit enums here range from 0 to 3.
            this.m_Value = (ushort)((this.m_Value & ~bitMask) | (value << shift));
        }

        #endregion
    }
}
