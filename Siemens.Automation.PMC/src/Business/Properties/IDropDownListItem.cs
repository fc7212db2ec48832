/*
 * Dropdown entry; XmlInclude registers DropDownListItem for XML serialization, and all three
 * members carry XmlIgnore.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    using System.Xml.Serialization;

    [XmlInclude(typeof(DropDownListItem))]
    public interface IDropDownListItem
    {
        [XmlIgnore]
        string Name { get; }

        [XmlIgnore]
        string Text { get; }

        [XmlIgnore]
        string ValueMember { get; }

    }
}
