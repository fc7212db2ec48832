/*
 * Data contract naming the category to reset; a null category leaves the key out.
 */
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.UdcClient.Models.Payloads
{
    [DataContract]
    public class ResetPayload
    {
        [DataMember(EmitDefaultValue = false, Name = "category")]
        public string Category { get; set; }

    }
}
