/*
 * Converts a HAL body into JobItemsDto by deserializing the _embedded object with Newtonsoft.Json
 * into JobItem entries.
 */
using System;
using Newtonsoft.Json;

namespace Siemens.Automation.PMC.UdcClient.Models.Responses.JsonToResponse
{
    internal class JsonToJobsConverter : IJsonToSpecificDto<JobItemsDto>
    {
        private static readonly Type dtoType = typeof(JobItemsDto);

        public Type DtoType => dtoType;

        public bool IsApplicable<TDto>() => typeof(TDto) == dtoType;

        /// <summary>
        /// Returns false when the body is not a JSON object, "_embedded" is missing or
        /// deserialization throws a serialization error.
        /// </summary>
        public bool TryGetDto(string jsonContent, out JobItemsDto dto)
        {
            dto = null;
            JobItemsDto deserialized = null;

            if (HalEmbeddedStripper.TryGetEmbeddedContent(jsonContent, out var embeddedContent))
            {
                try
                {
                    // Defaults from JobPayload and JobItem stay in place for any fields the JSON
                    // omits.
                    deserialized = JsonConvert.DeserializeObject<JobItemsDto>(embeddedContent);
                }
                catch (JsonSerializationException)
                {
                    return false;
                }
            }

            // Since JobItemsDto.IsValid is always true, success rests only on _embedded being
            // present and deserializing to a non-null object; for example, an empty _embedded
            // object gives an empty Item array and true.
            var success = deserialized != null && deserialized.IsValid();
            dto = success ? deserialized : null;
            return success;
        }
    }
}
