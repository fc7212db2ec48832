/*
 * Declares the converter, editor and data-contract type for a date format drop-down, with no
 * behaviour beyond their base classes.
 */
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
    public class DateFormatTypeConverter : DropDownListTypeConverter
    {
    }
    
    public class DateFormatTypeEditor : DropDownListTypeEditor
    {

    }

    [DataContract(Name = "DateFormat")]
    public class DateFormat : DropDownList
    {
    }
}
