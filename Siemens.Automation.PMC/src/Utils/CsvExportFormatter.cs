using Siemens.Automation.PMC.Business.Properties;


namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// A class to convert variables population to csv data
    /// </summary>
    public class CsvExportFormatter
    {
        /// <summary>
        /// Initializes a new instance of <see cref="CsvExportFormatter"/> class
        /// </summary>
        public CsvExportFormatter() { }

        /// <summary>
        /// Method to convert a property to string 
        /// </summary>
        public static string PropertyToCsvSaveString(IProperty property)
        {
            // Returns an empty string when the value's own Value is null; otherwise the property's
            // ToString is used.
            var format = property.Format;
            if (property.Value.Value == null)
            {
                return "";
            }
            return property.ToString();
        }
    }
}
