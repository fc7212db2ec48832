/*
 * Declares IntegerTypeConverter, which only inherits its behaviour from PropertyTypeConverter.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace Siemens.Automation.PMC.Base.Properties
{
    #region  TypeConverter
    public class IntegerTypeConverter : PropertyTypeConverter
    {
        public IntegerTypeConverter() { }
    }
    #endregion
}
