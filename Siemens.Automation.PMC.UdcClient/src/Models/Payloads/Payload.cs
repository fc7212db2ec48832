/*
 * Data contract carrying one string under content, left out when null.
 */
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.UdcClient.Models.Payloads
{
    [DataContract]
    public class Payload
    {

        [DataMember(EmitDefaultValue = false, Name = "content")]
        public string Content { get; set; }
    }
}
