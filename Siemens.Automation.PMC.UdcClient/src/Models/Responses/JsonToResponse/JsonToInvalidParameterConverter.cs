/*
 * Turns a JSON body into an InvalidParameterDto by deserializing the whole document as the DTO,
 * and reports success only when Json.NET produces an object that also passes IsValid.
 */
using System;
using Newtonsoft.Json;
using Siemens.Automation.PMC.UdcClient.Models.Responses.Errors;

namespace Siemens.Automation.PMC.UdcClient.Models.Responses.JsonToResponse
{
    internal class JsonToInvalidParameterConverter : IJsonToSpecificDto<InvalidParameterDto>
    {
        private static readonly Type dtoType = typeof(InvalidParameterDto);

        public Type DtoType => dtoType;

        /// <summary>
        /// Compares types exactly, so a type derived from InvalidParameterDto does not select this
        /// converter.
        /// </summary>
        public bool IsApplicable<TDto>() => typeof(TDto) == dtoType;

        /// <summary>
        /// Reads the parameter from the root JSON; invalid or null results give false with dto
        /// null.
        /// </summary>
        public bool TryGetDto(string jsonContent, out InvalidParameterDto dto)
        {
            dto = null;
            InvalidParameterDto deserialized;
            try
            {
                deserialized = JsonConvert.DeserializeObject<InvalidParameterDto>(jsonContent);
            }
            catch (JsonException)
            {
                // Json.NET reader and serialization errors both derive from JsonException, so
                // either one becomes a plain false.
                return false;
            }

            dto = deserialized != null && deserialized.IsValid() ? deserialized : null;
            return dto != null;
        }
    }
}
