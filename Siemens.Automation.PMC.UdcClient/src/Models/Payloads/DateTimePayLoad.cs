/*
 * Data contract holding a timestamp and a time zone as plain strings; a null member is left out by
 * serializers that honour EmitDefaultValue.
 */
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.UdcClient.Models.Payloads
{
    [DataContract]
    public class DateTimePayLoad
    {
        [DataMember(EmitDefaultValue = false, Name = "timestamp")]
        public string timestamp { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "timezone")]
        public string timezone { get; set; }   
    }
}
