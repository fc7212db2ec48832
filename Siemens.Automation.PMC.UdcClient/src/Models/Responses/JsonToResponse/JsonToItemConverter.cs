/*
 * Deserializes a JSON body straight into an ItemDto and hands it out only when the result is
 * non-null and IsValid accepts it; otherwise the out value stays null.
 */
using System;
using Newtonsoft.Json;

namespace Siemens.Automation.PMC.UdcClient.Models.Responses.JsonToResponse
{
    internal class JsonToItemConverter : IJsonToSpecificDto<ItemDto>
    {
        private static readonly Type dtoType = typeof(ItemDto);

        public Type DtoType => dtoType;

        /// <summary>
        /// Exact type comparison, so subclasses of ItemDto do not select this converter.
        /// </summary>
        public bool IsApplicable<TDto>() => typeof(TDto) == dtoType;

        /// <summary>
        /// A single item is read from the root, unlike lists which sit under "_embedded".
        /// </summary>
        public bool TryGetDto(string jsonContent, out ItemDto dto)
        {
            dto = null;
            ItemDto deserialized;

            try
            {
                deserialized = JsonConvert.DeserializeObject<ItemDto>(jsonContent);
            }
            catch (JsonException)
            {
                // Malformed JSON ends here, before any validation runs.
                return false;
            }

            dto = deserialized != null && deserialized.IsValid() ? deserialized : null;

            return dto != null;
        }
    }
}
