/*
 * Newtonsoft.Json converter for IPAddress members. Reading parses the token's string value with
 * IPAddress.Parse, and writing emits the address's ToString text as a JSON string.
 */
using System;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Siemens.Automation.PMC.UdcClient.Models.Payloads.JsonConverters
{
    public class IPAddressConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(IPAddress);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A non-string token makes the cast throw, and text that is not an address makes
            // IPAddress.Parse throw.
            return IPAddress.Parse((string)reader.Value);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            JToken.FromObject(value.ToString()).WriteTo(writer);
        }
    }
}
