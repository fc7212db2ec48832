/*
 * Wraps the raw bytes of one event parameter and offers typed readings of them. Multi-byte numbers
 * and timestamps are read as big-endian. Text is read as zero-terminated ASCII.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils.Converter;
using log4net;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    public class MessageLogEscortValue
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public byte[] Value { get; set; }

        #region Construction

        public MessageLogEscortValue()
        {
        }

        /// <summary>
        /// A size of 0 means the whole array's length. When fewer bytes remain after offset, an
        /// error is logged and zeros are appended, so Value ends up exactly length bytes long. For
        /// example, a 10-byte array with offset 8 and size 4 yields the last 2 bytes plus 2 zero
        /// bytes.
        /// </summary>
        public MessageLogEscortValue(byte[] content, int offset = 0, int size = 0)
        {
            var length = size != 0 ? size : content.Length;

            this.Value = content.Skip(offset).Take(length).ToArray();
            if (this.Value.Length < length)
            {
                s_Logger.ErrorFormat("Expected {0} bytes, found {1} - padding with 0s", length, this.Value.Length);
                this.Value = this.Value.Concat(new byte[length - this.Value.Length]).ToArray();
            }
        }

        #endregion

        #region Methods

        public IEnumerable<byte> GetBinary()
        {
            return this.Value;
        }

        public int GetSize()
        {
            return this.Value.Length;
        }

        public bool ToBool()
        {
            // Any nonzero first byte reads as true. These single-byte readers throw if Value is
            // empty.
            return Convert.ToBoolean(this.Value[0]);
        }

        public byte ToByte()
        {
            return this.Value[0];
        }

        public DateTime ToDateTime()
        {
            var timestamp = new SnGTimestamp(this.Value, 0, Endianess.BigEndian);

            return timestamp.ToDateTime();
        }

        public float ToFloat()
        {
            return BigEndianConverter.ToFloat(this.Value, 0);
        }

        public string ToText()
        {
            // Reading stops at the first zero byte, and surrounding whitespace is trimmed from the
            // decoded text.
            var content = this.Value.TakeWhile(x => x != 0).ToArray();

            return Encoding.ASCII.GetString(content, 0, content.Length).Trim();
        }

        public TripLogReason ToTripLogReason()
        {
            return new TripLogReason(this.Value[0]);
        }

        public UInt32 ToUInt()
        {
            return BigEndianConverter.ToUInt32(this.Value, 0);
        }

        public UInt16 ToUShort()
        {
            return BigEndianConverter.ToUInt16(this.Value, 0);
        }

        public string ToVersionString()
        {
            // The first byte is taken as a character code, and the next three bytes become a
            // major.minor.build version. For example, the bytes 'V', 1, 2, 3 give "V1.2.3".
            return char.ConvertFromUtf32(this.Value[0]) + new Version(this.Value[1], this.Value[2], this.Value[3]);
        }

        #endregion
    }
}
