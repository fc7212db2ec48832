/*
 * Error body with type, title, status, detail and instance fields, plus an explanation and a list
 * of invalid parameters. Title starts as Error, so a body with no title key still passes the title
 * check.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.UdcClient.Models.Responses.Errors
{
    [DataContract]
    public class ProblemDto : IError, IResponseDto
    {
        [DataMember(Name = "type")] public string Type { get; set; }
        [DataMember(Name = "title")] public string Title { get; set; } = "Error";
        [DataMember(Name = "status")] public int Status { get; set; }
        [DataMember(Name = "detail")] public string Detail { get; set; }
        [DataMember(Name = "instance")] public string Instance { get; set; }
        [DataMember(Name = "explanation")] public string ExtExplanation { get; set; }
        [DataMember(Name = "invalid_params")] public InvalidParameterDto[] ExtInvalidParameters { get; set; }

        /// <summary>
        /// Complex means the invalid_params list is present, even if it is empty.
        /// </summary>
        public bool IsComplex => ExtInvalidParameters != null;

        public bool IsValid()
        {
            // Valid when title and detail are set and every listed parameter is valid. An absent
            // list passes, and an empty one passes too, since All is true on no elements.
            return (ExtInvalidParameters == null || ExtInvalidParameters.All(ip => ip.IsValid()))
                   && Title != null && Detail != null;
        }
    }
}
