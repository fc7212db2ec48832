/*
 * Data contract sending parameter values for one item: the item Guid and ValueDto entries under
 * item, both always written.
 */
using System.Runtime.Serialization;
using Siemens.Automation.PMC.UdcClient.Models.Responses;

namespace Siemens.Automation.PMC.UdcClient.Models.Payloads
{
    [DataContract]
    public class SetParametersPayload
    {
        [DataMember(Name = "item_id")]
        public System.Guid ItemId { get; set; }

        [DataMember(Name = "item")]
        public ValueDto[] Parameters { get; set; }
    }
}
