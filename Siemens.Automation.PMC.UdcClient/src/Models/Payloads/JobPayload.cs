/*
 * Describes a job request as JSON. JobPayload holds a job type, a JobOptions object and a
 * Schedule, and each starts with a default, so a fresh instance already describes a value_report
 * job scheduled once. JobOptions carries value names, a from/to range as strings, an archive id,
 * item ids and a result object. Each member is named by both DataMember and JsonProperty, so both
 * kinds of serializer use the same keys. JobItem in the responses extends JobPayload and so reuses
 * this shape.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.UdcClient.Models.Payloads
{
    [JsonObject]
    public class JobOptions
    {
        [DataMember(EmitDefaultValue = false, Name = "value_name")]
        [JsonProperty(PropertyName = "value_name")]
        public string Value_Name { get; set; } = null;

        [DataMember(EmitDefaultValue = false, Name = "value_display_name")]
        [JsonProperty(PropertyName = "value_display_name")]
        public string Value_Display_Name { get; set; } = null;

        [DataMember(EmitDefaultValue = false, Name = "from")]
        [JsonProperty(PropertyName = "from")]
        public string From { get; set; } = null;

        [DataMember(EmitDefaultValue = false, Name = "to")]
        [JsonProperty(PropertyName = "to")]
        public string To { get; set; } = null;

        /// <summary>
        /// A caller that sets only names and range gets archive 2, an empty item list and an empty
        /// result object.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "archive_id")]
        [JsonProperty(PropertyName = "archive_id")]
        public int ArchiveId { get; set; } = 2;

        /// <summary>
        /// An empty array rather than null, so code reading ItemIds on a fresh instance needs no
        /// null check.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "item_ids")]
        [JsonProperty(PropertyName = "item_ids")]
        public string[] ItemIds { get; set; } = new string[0];

        [DataMember(EmitDefaultValue = false, Name = "result")]
        [JsonProperty(PropertyName = "result")]
        public Models.Payloads.Jobs.JobResult ResultProperty { get; set; } = new Models.Payloads.Jobs.JobResult();

    }

    public class JobPayload
    {
        /// <summary>
        /// Nested schedule whose only member is the type, which starts as once.
        /// </summary>
        [JsonObject]
        public class Schedule
        {
            [DataMember(EmitDefaultValue = false, Name = "type")]
            [JsonProperty(PropertyName = "type")]
            public string Type { get; set; } = "once";
        }

        [DataMember(EmitDefaultValue = false, Name = "type")]
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; } = "value_report";

        [DataMember(EmitDefaultValue = false, Name = "options")]
        [JsonProperty(PropertyName = "options")]
        public JobOptions Options { get; set; } = new JobOptions();

        [DataMember(EmitDefaultValue = false, Name = "schedule")]
        [JsonProperty(PropertyName = "schedule")]
        public Schedule ScheduleProperty { get; set; } = new Schedule();



    }
}
