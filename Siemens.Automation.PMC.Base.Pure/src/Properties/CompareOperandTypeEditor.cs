using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// <para>Provides a type editor for the CompareOperandParameter type.</para>
    /// </summary>
    public class CompareOperandTypeEditor : DropDownListTypeEditor
    {
        /// <summary>
        /// All behaviour comes from DropDownListTypeEditor.
        /// </summary>
        public CompareOperandTypeEditor() : base()
        {
        }
    }
}
