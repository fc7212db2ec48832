/*
 * Defines a parameter-set item type that registers empty "_Text" and "_Description" resources
 * under a GUID-based name when it is created through NewItem. Its resource-name check also looks
 * for that "_Description" key in the owning parameter set.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Xml.Serialization;

using Siemens.Automation.PMC.Business.Properties.TypeConverters;

namespace Siemens.Automation.PMC.Business.Properties
{
    [Serializable]
    [Localized("Text", "Description")]
    public class Category : ParameterSetItem
    {
        [Browsable(false)]
        [XmlIgnore]
        public override bool ReadOnly { get; set; }

        public Category() : base(34) { }

        public static Item NewItem()
        {
            var item = new Category { ID = Guid.NewGuid() };
            item.m_Name = item.ID.ToString();
            item.Visible = true;
            // ParameterSet takes the shared factory instance. When no factory has been set, no
            // resources are registered and the item's ParameterSet stays null.
            if ((item.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                item.ParameterSet.AddResource(item.m_Name + "_Text", string.Empty);
                item.ParameterSet.AddResource(item.m_Name + "_Description", string.Empty);
            }
            return item;
        }

        public override bool ResourceNameExist(string name)
        {
            // When the base check fails, the name is tested again with "_Description" appended,
            // against the active language pack of the owning parameter set only.
            return base.ResourceNameExist(name) || ParameterSet.ResourceContainsKey(name + "_Description");
        }
    }
}
