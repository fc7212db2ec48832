/*
 * Builds ItemsDto in the same steps as the other embedded converters: parse the body, take
 * _embedded, deserialize it, and keep the result only if IsValid passes.
 */
using System;
using Newtonsoft.Json;

namespace Siemens.Automation.PMC.UdcClient.Models.Responses.JsonToResponse
{
    internal class JsonToItemsConverter : IJsonToSpecificDto<ItemsDto>
    {
        private static readonly Type dtoType = typeof(ItemsDto);

        public Type DtoType => dtoType;

        public bool IsApplicable<TDto>() => typeof(TDto) == dtoType;

        public bool TryGetDto(string jsonContent, out ItemsDto dto)
        {
            dto = null;

            ItemsDto deserialized = null;

            if (HalEmbeddedStripper.TryGetEmbeddedContent(jsonContent, out var embeddedContent))
                try
                {
                    deserialized = JsonConvert.DeserializeObject<ItemsDto>(embeddedContent);
                }
                catch (JsonSerializationException)
                {
                    return false;
                }

            // An _embedded with no item key leaves Items null, which ItemsDto.IsValid rejects, so
            // the call returns false.
            var success = deserialized != null && deserialized.IsValid();
            dto = success ? deserialized : null;
            return success;
        }
    }
}
