using System.Resources;

namespace Siemens.Automation.PMC.Base.Properties
{
    /// <summary>
    /// <para>Provides a type converter for the ConnectionTypeParameter type.</para>
    /// </summary>
    public class ConnectionTypeTypeConverter : DropDownListTypeConverter
    {
        /// <summary>
        /// All behaviour comes from DropDownListTypeConverter.
        /// </summary>
        public ConnectionTypeTypeConverter() : base()
        {
        }
    }
}
