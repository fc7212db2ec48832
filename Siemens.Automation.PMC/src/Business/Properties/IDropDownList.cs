/*
 * Indexed, enumerable list of dropdown items with lookup by value member.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    using System.Collections.Generic;

    public interface IDropDownList : IEnumerable<IDropDownListItem>
    {
        int Count { get; }

        IDropDownListItem this[int index] { get; }

        IDropDownListItem FindItemByValueMember(string value);
    }
}
