/*
 * Configurable item with a format, a default, minimum and maximum values each backed by an
 * expression string, dropdown choices, a unit, a storage id, a property byte state and the current
 * value.
 */
namespace Siemens.Automation.PMC.Business.Properties
{
    public interface IProperty : IParameterSetItem
    {
        string ConformanceExpression { get; }

        ButtonType Button1 { get; }

        string Default { get; set; }

        string DefaultExpression { get; set; }

        DropDownCollection DropDownCollection { get; }

        string DropDownListName { get; }

        PropertyFormat Format { get; }

        float MinValue { get; set; }

        string MinValueExpression { get; set; }

        float MaxValue { get; set; }

        string MaxValueExpression { get; set; }

        PropertyByteProperties PropertyByte { get; set; }

        StorageId StorageId { get; }

        string Unit { get; }

        IParameterSetItemValue Value { get; set; }

        /// <summary>
        /// SetValue takes any object, while SetDropDownValue takes the name of a dropdown item.
        /// </summary>
        void SetValue(object value);

        void SetDropDownValue(string dropDownListItemName);
    }
}
