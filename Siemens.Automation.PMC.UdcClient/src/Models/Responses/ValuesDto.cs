/*
 * Value list response: ValuesDto holds ValueDto entries under item. Each entry has an internal
 * name, an id and a value, plus optional name, display, unit and quality strings.
 * SetParametersPayload sends the same entry type back.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.UdcClient.Models.Responses
{
    [DataContract]
    public class ValueDto : IResponseDto
    {
        [DataMember(Name = "internal_name")]
        public string InternalName { get; set; }

        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "name")]
        public string Name { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "display_name")]
        public string DisplayName { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "display_value")]
        public string DisplayValue { get; set; }

        /// <summary>
        /// Value is always written, even when null, unlike the optional display fields.
        /// </summary>
        [DataMember(Name = "value")]
        public string Value { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "unit")]
        public string Unit { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "quality")]
        public string Quality { get; set; }

        /// <summary>
        /// Only internal_name is checked; id and value may be null.
        /// </summary>
        public bool IsValid() => !string.IsNullOrEmpty(InternalName);
    }

    [DataContract]
    public class ValuesDto : IResponseDto
    {
        [DataMember(Name = "item")]
        public ValueDto[] Values { get; set; }

        public bool IsValid()
        {
            // A null list fails and an empty list passes; a single entry with an empty
            // internal_name makes the whole list invalid.
            var valid = Values != null;
            if (valid) valid &= Values.All(v => v.IsValid());
            return valid;
        }
    }
}
