using System.Resources;

namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// <para>Provides a type converter for the ScreenTypeParameter type.</para>
    /// </summary>
    public class ScreenTypeTypeConverter : DropDownListTypeConverter
    {
        /// <summary>
        /// All behaviour comes from DropDownListTypeConverter.
        /// </summary>
        public ScreenTypeTypeConverter() : base() { }
    }
}
