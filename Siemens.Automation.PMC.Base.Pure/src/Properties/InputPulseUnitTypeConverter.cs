/*
 * Inherits all conversion behaviour from DropDownListTypeConverter unchanged.
 */
using Siemens.Automation.PMC.Base.Datatypes.Events;
using System.ComponentModel.Design;

namespace Siemens.Automation.PMC.Base.Properties
{
    public class InputPulseUnitTypeConverter : DropDownListTypeConverter
    {
    }
}
