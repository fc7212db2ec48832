using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// <para>Provides a type editor for the GateInputParameter type.</para>
    /// </summary>
    public class GateInputTypeEditor : DropDownListUShortTypeEditor
    {
        /// <summary>
        /// All behaviour comes from DropDownListUShortTypeEditor.
        /// </summary>
        public GateInputTypeEditor() : base()
        {
        }
    }
}
