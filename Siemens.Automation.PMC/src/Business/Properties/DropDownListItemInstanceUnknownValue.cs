/*
 * Represents a value that matches no known drop-down entry: ValueMember is the raw value and Name
 * is empty.
 */
using PMCProperties = Siemens.Automation.PMC.Properties.Resource;

namespace Siemens.Automation.PMC.Business.Properties
{
    internal class DropDownListItemInstanceUnknownValue : IDropDownListItem
    {
        private readonly string m_ValueMember;

        public string Name => "";

        /// <summary>
        /// Shows the localized unknown-value text with the raw value in brackets.
        /// </summary>
        string IDropDownListItem.Text => $"{PMCProperties.UnknownDropDownValueText} [{m_ValueMember}]";

        string IDropDownListItem.ValueMember => m_ValueMember;

        internal DropDownListItemInstanceUnknownValue(string currentValue)
        {
            m_ValueMember = currentValue;
        }
    }
}
