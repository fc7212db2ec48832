/*
 * One invalid-parameter entry inside an error response. It is never complex, and it counts as
 * valid only when name and detail are both present; explanation is optional.
 */
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.UdcClient.Models.Responses.Errors
{
    [DataContract]
    public class InvalidParameterDto : IError, IResponseDto
    {
        [DataMember(Name = "name")] public string Name { get; set; }
        [DataMember(Name = "detail")] public string Detail { get; set; }
        [DataMember(Name = "explanation")] public string Explanation { get; set; }

        public bool IsComplex => false;

        public bool IsValid() => Name != null && Detail != null;
    }
}
