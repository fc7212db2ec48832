/*
 * Adapts a DropDownListItem to IDropDownListItem, passing Name and ValueMember straight through
 * while serving Text without sub- and superscript tags.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    internal class DropDownListItemInstance : IDropDownListItem
    {
        private readonly DropDownListItem m_DropDownListItem;
        string IDropDownListItem.Name => m_DropDownListItem.Name;

        string IDropDownListItem.Text
        {
            get
            {
                // Stripped on each read; the wrapped item's Text itself stays unchanged.
                return Macro.RemoveSubSuperscriptTags(m_DropDownListItem.Text);
            }
        }

        string IDropDownListItem.ValueMember => m_DropDownListItem.ValueMember;

        internal DropDownListItemInstance(DropDownListItem dropDownListItem)
        {
            m_DropDownListItem = dropDownListItem;
        }
    }
}
