/*
 * Holds one message's state, source and message IDs, timestamp, measured value with its quality,
 * two hardware addresses and a channel number. Every value is read-only except SourceID. The
 * constructor is protected, so instances come only from derived types, and ToString joins all nine
 * fields into one comma-separated name=value line.
 */
using System;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA.Configuration
{
    public class SEAMessage
    {
        public MessageStateTypeEnum MessageState
        {
            get
            {
                return this.messageState;
            }
        }
        /// <summary>
        /// The only property with a setter, so the source ID can change after construction while
        /// the other values stay as set.
        /// </summary>
        public int SourceID
        {
            get
            {
                return this.sourceID;
            }
            set
            {
                this.sourceID = value;
            }
        }
        public uint MessageID
        {
            get
            {
                return this.messageID;
            }
        }
        public DateTime Timestamp
        {
            get
            {
                return this.timestamp;
            }
        }
        public float Measurement
        {
            get
            {
                return this.measurement;
            }
        }
        public QualityEnum MeasurementQuality
        {
            get
            {
                return this.measurementQuality;
            }
        }
        public ushort HwAddress1
        {
            get
            {
                return this.hwAddress1;
            }
        }
        public ushort HwAddress2
        {
            get
            {
                return this.hwAddress2;
            }
        }
        public ushort ChannelNr
        {
            get
            {
                return this.channelNr;
            }
        }
        /// <summary>
        /// Leaves every field at its default: zero, DateTime.MinValue and enum value 0.
        /// </summary>
        protected SEAMessage()
        {
        }
        /// <summary>
        /// Returns an empty string whatever the message holds.
        /// </summary>
        public string GetDeviceNetwork()
        {
            return string.Empty;
        }
        public override string ToString()
        {
            // Values use their default string conversion, so the timestamp and measurement follow
            // the current culture's formatting.
            return "state=" + this.messageState + ", sourceID=" + this.sourceID + ", messageID=" + this.messageID + ", timestamp=" + this.timestamp + ", measurement=" + this.measurement + ", measurementQuality=" + this.measurementQuality + ", hwAddress1=" + this.hwAddress1 + ", hwAddress2=" + this.hwAddress2 + ", channelNr=" + this.channelNr;
        }
        private MessageStateTypeEnum messageState;
        private int sourceID;
        private uint messageID;
        private DateTime timestamp;
        private float measurement;
        private QualityEnum measurementQuality;
        private ushort hwAddress1;
        private ushort hwAddress2;
        private ushort channelNr;
    }
}
