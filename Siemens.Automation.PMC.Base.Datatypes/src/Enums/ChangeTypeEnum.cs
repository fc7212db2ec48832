/*
 * Lists the kinds of change a change notification can report.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
    public enum ChangeTypeEnum
    {
        Add,
        Remove,
        Replace,
        Clear,
        Normal,
        UpdateProperty,
        Propertychanged,
        Change,
    };
}
