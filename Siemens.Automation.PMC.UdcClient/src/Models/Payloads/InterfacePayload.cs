/*
 * Data contract wrapping an array of interface names under the key interface, left out when null.
 */
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.UdcClient.Models.Payloads
{
    [DataContract]
    public class InterfacePayload
    {
        [DataMember(EmitDefaultValue = false, Name = "interface")]
        public string[] Interface { get; set; }
    }
}
