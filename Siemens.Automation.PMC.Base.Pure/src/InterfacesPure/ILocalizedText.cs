using System.Globalization;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    /// <summary>
    /// Provides a method to access localized version of strings. The specific kind of loaclization
    /// (e.g. resource management, mapping) depends on the implementing class.
    /// </summary>
    public interface ILocalizedText
    {
        /// <summary>
        /// Returns the text pending on cultureinfo. e.g. resource-management 
        /// or a hashtable-mapping.
        /// </summary>
        /// <param name="cultureInfo"></param>
        /// <returns>The text, null if the implementing class uses the resource-management</returns>
        string GetText(CultureInfo cultureInfo);
    }
}
