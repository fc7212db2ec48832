using System.Drawing.Design;
using System.Windows.Forms;


namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// <para>Provides a type editor for the ScreenTypeParameter type.</para>
    /// </summary>
    public class ScreenTypeTypeEditor : DropDownListTypeEditor
    {
        /// <summary>
        /// All behaviour comes from DropDownListTypeEditor.
        /// </summary>
        public ScreenTypeTypeEditor() : base()
        {
        }
    }
}
