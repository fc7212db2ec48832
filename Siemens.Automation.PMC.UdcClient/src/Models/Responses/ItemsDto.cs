/*
 * Item list response: ItemsDto wraps ItemDto entries. Each entry has an id, a type name, a name,
 * an optional parent id and child ids.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.UdcClient.Models.Responses
{
    [DataContract]
    public class ItemsDto : IResponseDto
    {
        [DataMember(Name = "item")]
        public ItemDto[] Items { get; set; }

        /// <summary>
        /// A null Items gives null, which is not true, so a missing list is invalid; an empty list
        /// is valid.
        /// </summary>
        public bool IsValid() => Items?.All(i => i.IsValid()) == true;
    }
    
    [DataContract]
    public class ItemDto : IResponseDto
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "type_name")]
        public string TypeName { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "parent_id")]
        public Guid? ParentId { get; set; }

        [DataMember(Name = "child_ids")]
        public Guid[] ChildIds { get; set; }

        /// <summary>
        /// Guid.Empty counts as missing, so an item whose id is absent from the JSON fails.
        /// </summary>
        public bool IsValid() => Id != Guid.Empty && TypeName != null && Name != null;

        public bool IsJson => true;
    }
}
