using System.Windows.Forms;
using System.Resources;

namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// <para>Provides a type converter for the CompareOperandParameter type.</para>
    /// </summary>
    public class CompareOperandTypeConverter : DropDownListTypeConverter
    {
        /// <summary>
        /// All behaviour comes from DropDownListTypeConverter.
        /// </summary>
        public CompareOperandTypeConverter() : base()
        {
        }
    }
}
