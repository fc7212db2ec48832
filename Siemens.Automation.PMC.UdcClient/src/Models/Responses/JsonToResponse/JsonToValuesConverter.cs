/*
 * Converts a HAL body into ValuesDto through the _embedded object, in the same steps as the
 * messages and items converters.
 */
using System;
using Newtonsoft.Json;

namespace Siemens.Automation.PMC.UdcClient.Models.Responses.JsonToResponse
{
    internal class JsonToValuesConverter : IJsonToSpecificDto<ValuesDto>
    {
        private static readonly Type dtoType = typeof(ValuesDto);

        public bool TryGetDto(string jsonContent, out ValuesDto dto)
        {
            dto = null;
            ValuesDto deserialized = null;

            // A body that is not a JSON object or has no _embedded skips deserialization and ends
            // in false.
            if (HalEmbeddedStripper.TryGetEmbeddedContent(jsonContent, out var embeddedContent))
                try
                {
                    deserialized = JsonConvert.DeserializeObject<ValuesDto>(embeddedContent);
                }
                catch (JsonSerializationException)
                {
                    return false;
                }

            // Example: if any item has an empty internal_name, ValuesDto.IsValid is false, so the
            // whole result is dropped and false returned.
            var success = deserialized != null && deserialized.IsValid();
            dto = success ? deserialized : null;
            return success;
        }

        public Type DtoType => dtoType;

        public bool IsApplicable<TDto>() => typeof(TDto) == dtoType;
    }
}
