/*
 * Inherits all editing behaviour from DropDownListTypeEditor unchanged.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Base.Properties
{
    public class InputPulseUnitTypeEditor : DropDownListTypeEditor
    {
    }
}
