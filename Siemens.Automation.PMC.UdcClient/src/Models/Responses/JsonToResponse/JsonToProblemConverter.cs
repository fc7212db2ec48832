/*
 * Converts an error body into ProblemDto by deserializing the whole text rather than an _embedded
 * part. It keeps the result only when ProblemDto.IsValid passes.
 */
using System;
using Newtonsoft.Json;
using Siemens.Automation.PMC.UdcClient.Models.Responses.Errors;

namespace Siemens.Automation.PMC.UdcClient.Models.Responses.JsonToResponse
{
    internal class JsonToProblemConverter : IJsonToSpecificDto<ProblemDto>
    {
        private static readonly Type dtoType = typeof(ProblemDto);

        public Type DtoType => dtoType;

        public bool IsApplicable<TDto>()
        {
            return typeof(TDto) == dtoType;
        }

        public bool TryGetDto(string jsonContent, out ProblemDto dto)
        {
            dto = null;
            ProblemDto deserialized;

            try
            {
                deserialized = JsonConvert.DeserializeObject<ProblemDto>(jsonContent);
            }
            catch (JsonException)
            {
                return false;
            }

            dto = deserialized != null && deserialized.IsValid() ? deserialized : null;

            return dto != null;
        }
    }
}
