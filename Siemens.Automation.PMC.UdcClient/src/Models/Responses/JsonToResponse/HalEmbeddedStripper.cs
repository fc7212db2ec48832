using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Siemens.Automation.PMC.UdcClient.Models.Responses.JsonToResponse
{
    internal static class HalEmbeddedStripper
    {
        /// <summary>
        /// JObject.Parse throws on null, so callers see that exception instead of false; malformed
        /// JSON or a top-level array yields false.
        /// </summary>
        internal static bool TryGetEmbeddedContent(string content, out string embeddedContent)
        {
            embeddedContent = null;
            JObject jObject;
            try
            {
                jObject = JObject.Parse(content);
            }
            catch (JsonReaderException)
            {
                return false;
            }
            // Yields the embedded object's JSON text so it can be deserialized again as the DTO
            // root.
            if (jObject.TryGetValue("_embedded", out var embedded)) embeddedContent = embedded.ToString();
            return embeddedContent != null;
        }
    }
}
