/*
 * Job list response. JobItemsDto holds JobItem entries, and each JobItem extends JobPayload, so it
 * carries the same type, options and schedule. On top of these it adds an id and a status block
 * holding the state, start, progress and progress message, all kept as strings.
 */
using Newtonsoft.Json;
using Siemens.Automation.PMC.UdcClient.Models.Payloads;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.UdcClient.Models.Responses
{
    [JsonObject]
    public class JobItemsDto : IResponseDto
    {
        /// <summary>
        /// Always valid, so JsonToJobsConverter accepts any embedded body it could deserialize,
        /// including one with no item key.
        /// </summary>
        public bool IsValid() => true;

        [DataMember(EmitDefaultValue = false, Name = "item")]
        [JsonProperty(PropertyName = "item")]
        public JobItem[] Item { get; set; } = new JobItem[0];

    }

    [JsonObject]
    public class JobItem : JobPayload
    {
        [JsonObject]
        public class Status
        {
            [DataMember(EmitDefaultValue = false, Name = "state")]
            [JsonProperty(PropertyName = "state")]
            public string State { get; set; }

            [DataMember(EmitDefaultValue = false, Name = "started")]
            [JsonProperty(PropertyName = "started")]
            public string Started { get; set; }

            [DataMember(EmitDefaultValue = false, Name = "progress")]
            [JsonProperty(PropertyName = "progress")]
            public string Progress { get; set; }

            [DataMember(EmitDefaultValue = false, Name = "progress_message")]
            [JsonProperty(PropertyName = "progress_message")]
            public string Progress_Message { get; set; }
        }

        [DataMember(EmitDefaultValue = false, Name = "id")]
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "status")]
        [JsonProperty(PropertyName = "status")]
        public Status StatusProperty { get; set; } = new Status();
    }

}
