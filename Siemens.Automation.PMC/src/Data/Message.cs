/*
 * Holds one log message that XmlSerializer persists with short names (T, MT, BP) and that a
 * message log reads through the explicitly implemented IMessageLogEntry members. The stored
 * boilerplate array becomes display text only in ApplyResources. There the device's parameter set
 * expands the boilerplates, and two device types may swap in a drop-down display name as the
 * pattern. StringFormat then fills the pattern, and Macro.Expand runs on the result. Text is not
 * serialized, so after loading it stays unset until ApplyResources runs or it is assigned
 * directly.
 */
using System;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Linq;

namespace Siemens.Automation.PMC.Data
{
    public class Message : System.IComparable, IMessageLogEntry
    {
        /// <summary>
        /// Backing field for TimeZoneInfo; null means the local zone is used.
        /// </summary>
        private TimeZoneInfo m_TimeZoneInfo;

        /// <summary>
        /// Serialized as attribute "T"; IMessageLogEntry.DateTime treats this value as UTC.
        /// </summary>
        [XmlAttribute("T")]
        public DateTime Timestamp { get; set; }

        public int EventID { get; set; }

        public OID OID { get; set; }

        /// <summary>
        /// XmlSerializer leaves the MT attribute out when the value equals Info.
        /// </summary>
        [XmlAttribute("MT")]
        [DefaultValue(MessageType.Info)]
        public MessageType MessageType { get; set; }

        /// <summary>
        /// Element 0 is a format pattern and the rest are its arguments, as StringFormat consumes
        /// them.
        /// </summary>
        [XmlArray(ElementName = "BP")]
        public string[] BoilerPlates { get; set; }

        /// <summary>
        /// The owner of this message.
        /// </summary>
        [XmlIgnore]
        public object Owner { get; set; }
        
        [XmlIgnore]
        public string Text
        {
            get;
            set;
        }

        #region IMessageLogEntry
        string IMessageLogEntry.Category
        {
            get
            {
                return "";
            }
        }
        DateTime IMessageLogEntry.DateTime
        {
            get
            {
                // Converts from UTC to the entry's zone, so 10:00 with a fixed UTC+2 zone is shown
                // as 12:00.
                return TimeZoneInfo.ConvertTime(this.Timestamp, TimeZoneInfo.Utc, this.TimeZoneInfo);
            }
        }
        DateTimeState IMessageLogEntry.DateTimeState
        {
            get
            {
                return DateTimeState.Valid;
            }
        }

        [XmlIgnore]
        public TimeZoneInfo TimeZoneInfo { set { this.m_TimeZoneInfo = value; } get { return this.m_TimeZoneInfo ?? TimeZoneInfo.Local; } }

        Siemens.Automation.PMC.Controls.PropertyGridProperties IMessageLogEntry.Details
        {
            get { return null; }
        }
        OID IMessageLogEntry.OID
        {
            get { return this.OID; }
        }
        string IMessageLogEntry.Text
        {
            get { return this.Text; }
        }

        MessageLogType IMessageLogEntry.Type
        {
            get
            {
                // Any MessageType other than these three throws ArgumentOutOfRangeException.
                switch (this.MessageType)
                {
                    case MessageType.Info:
                        return MessageLogType.Information;
                    case MessageType.Warning:
                        return MessageLogType.Warning;
                    case MessageType.Alert:
                        return MessageLogType.Alarm;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        #endregion IMessageLogEntry

        public Message()
        {

        }

        /// <summary>
        /// The text becomes the only boilerplate, so it is a pattern with no arguments; Text stays
        /// null until ApplyResources runs.
        /// </summary>
        public Message(DateTime timestamp, string text)
        {
            Timestamp = timestamp;
            BoilerPlates = new[] { text };
        }

        /// <summary>
        /// Uses the current culture's short date and time, then appends each boilerplate raw and
        /// unformatted, each after " - ".
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder(200);
            sb.AppendFormat("{0} {1}", Timestamp.ToShortDateString(), Timestamp.ToShortTimeString());
            foreach (var boilerPlate in BoilerPlates)
            {
                sb.AppendFormat(" - {0}", boilerPlate);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Orders by Timestamp only; a null or non-Message argument compares as equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            var otherMsg = obj as Message;
            if(otherMsg != null)
                return this.Timestamp.CompareTo(otherMsg.Timestamp);
            return 0;
        }

        public virtual void ApplyResources(Device device)
        {
            // Messages of the excluded TypeId get no text from this method.
            if (device.Handle.TypeId != TypeId.UDC)
            {
                var boilerPlatesExpanded = device.ParameterSet.BoilerPlatesFormat(BoilerPlates);
                
                // For these two types, element 1 of the expanded array names a drop-down item, and
                // that item's DisplayMember replaces the pattern in element 0; this needs at least
                // two elements.
                if(device.Handle.TypeId == TypeId.Sentron3WL || device.Handle.TypeId == TypeId.Sentron3VL)
                {
                    bool success = false;
                    var tripCauseChannel = device.ParameterSetChannels.Get<IChannel>("DS51/DiagTripLog/Diag_1st_Trip");
                    if (tripCauseChannel != null && tripCauseChannel.DropDownCollection != null)
                    {
                        var item = tripCauseChannel.DropDownCollection.FindItemByName(boilerPlatesExpanded[1]);
                        if (item != null)
                        {
                            boilerPlatesExpanded[0] = item.DisplayMember;
                            success = true;
                        }
                    }
                    // The warning log list is searched only when the trip log lookup found
                    // nothing; if both miss, element 0 stays as expanded.
                    if(!success)
                    {
                        var warningChannel = device.ParameterSetChannels.Get<IChannel>("DS51/DiagWarningLog/Diag_1st_Warning");
                        if (warningChannel != null && warningChannel.DropDownCollection != null)
                        {
                            var item = warningChannel.DropDownCollection.FindItemByName(boilerPlatesExpanded[1]);
                            if (item != null)
                                boilerPlatesExpanded[0] = item.DisplayMember;
                        }
                    }
                }
                
                // Formatting happens before Macro.Expand, so the expansion also sees the text that
                // came from the arguments.
                Text = Macro.Expand(StringFormat(boilerPlatesExpanded));
            }
        }

        /// <summary>
        /// Formats element 0 with the rest as arguments, then makes a second pass if needed. For
        /// example, ["{0}", "Current {0}", "L1"] first gives "Current {0}". That still holds "{0}",
        /// so it is formatted again with the elements from index 2 and gives "Current L1".
        /// </summary>
        public static string StringFormat(string[] boilerPlates)
        {
            string result = String.Format(boilerPlates[0], boilerPlates.Skip(1).ToArray());
            if (boilerPlates.Length > 2 && result.Contains("{0}"))
                result = String.Format(result, boilerPlates.Skip(2).ToArray());
            return result;
        }
    }
}
