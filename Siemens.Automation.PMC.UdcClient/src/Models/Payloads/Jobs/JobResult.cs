/*
 * Describes how a job's result is produced and delivered: zipping, culture, time zone, output
 * format and publishing. Format and Publish are plain strings that default to the names of enum
 * members, "csv" and "none".
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;


namespace Siemens.Automation.PMC.UdcClient.Models.Payloads.Jobs
{
    public class JobResult
    {

        public enum FormatType
        {
            csv
        }

        public enum PublishType
        {
            none,
            EmailNotification,
            EmailAttachment
        }
        public enum JobPublish
        {
            None,
            EmailNotification,
            EmailAttachment,
            HttpPost
        }

        /// <summary>
        /// Under DataContract serialization, EmitDefaultValue = false leaves out a false Zip and
        /// any null string.
        /// </summary>
        [DataMember(Name = "zip", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "zip")]
        public bool Zip { get; set; }

        [DataMember(Name = "culture", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "culture")]
        public string Culture { get; set; }

        [DataMember(Name = "timezone", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "timezone")]
        public string TimeZone { get; set; }

        [DataMember(Name = "format", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "format")]
        public string Format { get; set; } = FormatType.csv.ToString();

        [DataMember(Name = "publish", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "publish")]
        public string Publish { get; set; } = PublishType.none.ToString();
    }
}
