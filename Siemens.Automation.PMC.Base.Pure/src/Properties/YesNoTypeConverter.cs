using System.Resources;

namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// <para>Provides a type converter for the YesNoParameter type.</para>
    /// </summary>
    public class YesNoTypeConverter : DropDownListTypeConverter
    {
        /// <summary>
        /// All behaviour comes from DropDownListTypeConverter.
        /// </summary>
        public YesNoTypeConverter()
        {
        }
    }
}
