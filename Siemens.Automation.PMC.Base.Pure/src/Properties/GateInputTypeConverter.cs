using System.Resources;

namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// <para>Provides a type converter for the GateInputParameter type.</para>
    /// </summary>
    public class GateInputTypeConverter : DropDownListUShortTypeConverter
    {
        /// <summary>
        /// All behaviour comes from DropDownListUShortTypeConverter.
        /// </summary>
        public GateInputTypeConverter() : base()
        {
        }
    }
}
