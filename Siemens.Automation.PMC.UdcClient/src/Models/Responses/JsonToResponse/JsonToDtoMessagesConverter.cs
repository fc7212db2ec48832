/*
 * Turns a HAL response into MessagesDto by taking the _embedded object and deserializing it with
 * Newtonsoft.Json. It returns true only when the result is valid.
 */
using System;
using Newtonsoft.Json;

namespace Siemens.Automation.PMC.UdcClient.Models.Responses.JsonToResponse
{
    internal class JsonToDtoMessagesConverter : IJsonToSpecificDto<MessagesDto>
    {
        private static readonly Type dtoType = typeof(MessagesDto);

        public Type DtoType => dtoType;

        public bool IsApplicable<TDto>() => typeof(TDto) == dtoType;

        public bool TryGetDto(string jsonContent, out MessagesDto dto)
        {
            dto = null;
            MessagesDto deserialized = null;

            // When the body is not a JSON object or lacks _embedded, deserialization is skipped,
            // deserialized stays null and the method returns false.
            if (HalEmbeddedStripper.TryGetEmbeddedContent(jsonContent, out var embeddedContent))
                try
                {
                    deserialized = JsonConvert.DeserializeObject<MessagesDto>(embeddedContent);
                }
                catch (JsonSerializationException)
                {
                    return false;
                }

            // Example: an _embedded item whose oid is 0 deserializes but fails IsValid, so dto
            // stays null.
            var success = deserialized != null && deserialized.IsValid();
            dto = success ? deserialized : null;
            return success;
        }
    }
}
