/*
 * Data contract for an export request: the two version strings are left out when null, while
 * include_self is always written, even when false.
 */
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.UdcClient.Models.Payloads
{
    [DataContract]
    public class ExportPayload
    {
        [DataMember(EmitDefaultValue = false, Name = "max_version")]
        public string MaxVersion { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "max_version_force")]
        public string MaxVersionForce { get; set; }

        [DataMember(Name = "include_self")]
        public bool IncludeSelf { get; set; }
    }
}
