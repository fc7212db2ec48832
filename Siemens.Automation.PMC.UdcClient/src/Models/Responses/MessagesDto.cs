/*
 * Message list response: MessagesDto holds MessageDto entries under item. Each message carries an
 * oid, a type id, a culture and optional category, type, severity, time and display fields. All of
 * these are kept as raw strings with no parsing. Validity rests on the list being present and on
 * every oid being positive.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.UdcClient.Models.Responses
{
    [DataContract]
    public class MessageDto : IResponseDto
    {
        /// <summary>
        /// Oid is 0 when the key is absent, and IsValid treats 0 or a negative value as missing.
        /// </summary>
        [DataMember(Name = "oid")] public int Oid { get; set; }
        [DataMember(Name = "type_id")] public string TypieId { get; set; }
        [DataMember(Name = "culture")] public string Culture { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "category")]
        public string Category { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "display_category")]
        public string DisplayCategory { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "type")]
        public string Type { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "display_type")]
        public string DisplayType { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "display_severity")]
        public string DisplaySeverity { get; set; }

        /// <summary>
        /// Timestamp, time, their quality fields and their display forms are separate keys, all
        /// left as strings for callers to interpret.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "timestamp")]
        public string TimeStamp { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "time")]
        public string Time { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "timestamp_quality")]
        public string TimestampQuality { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "time_quality")]
        public string TimeQuality { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "display_time")]
        public string DisplayTime { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "display_timestamp")]
        public string DisplayTimeStamp { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "display_text")]
        public string DisplayText { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "severity")]
        public string Severity { get; set; }

        /// <summary>
        /// Only the oid is checked, so a message with no text or category is still valid.
        /// </summary>
        public bool IsValid() => Oid > 0;
    }

    [DataContract]
    public class MessagesDto : IResponseDto
    {
        [DataMember(Name = "item")] public MessageDto[] Messages { get; set; }

        public bool IsValid()
        {
            // A null list fails, and an empty list passes because All is true on no elements.
            // Example: oids 5 and 0 give false.
            var valid = Messages != null;
            if (valid) valid &= Messages.All(v => v.IsValid());
            return valid;
        }
    }
}
