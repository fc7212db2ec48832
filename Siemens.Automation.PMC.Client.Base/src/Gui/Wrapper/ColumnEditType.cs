/*
 * Int-backed codes for how a grid column is edited: Default is -1 and NoEdit is 0. The codes run
 * up to 0x0C, with 6 and 7 left unassigned.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.Wrapper
{
    public enum ColumnEditType : int
    {
        Default = -1,
        NoEdit = 0,
        TextBox = 0x01,
        CalendarDropDown = 0x02,
        CalendarCombo = 0x03,
        Combo = 0x04,
        DropDownList = 0x05,
        CheckBox = 0x08,
        IntegerUpDown = 0x09,
        IntegerUpDownCombo = 0x0A,
        ValueListUpDown = 0x0B,
        ValueListUpDownCombo = 0x0C
    }
}
