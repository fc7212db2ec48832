using System.Globalization;
using System.IO;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    /// <summary>
    /// Creates the standard library of a product: an empty library named and placed as the
    /// ObjectLibrary configuration section says, filled by the product's generator.
    /// </summary>
    public class StandardLibraryGenerator
    {
        public static StandardLibrary Generate(CultureInfo cultureInfo, ProductTypeEnum product)
        {
            ObjectLibrarySectionHandler osh = SPCPreferences.Instance.GetSection(ObjectLibrarySectionHandler.SECTIONNAME) as ObjectLibrarySectionHandler;
            ObjectLibraryElement ole = osh.ObjectLibraryElementCollection[0];
            StandardLibrary stdLibrary = new StandardLibrary(product, ole.FileName, "",
                Path.Combine(ole.FilePath, cultureInfo.TwoLetterISOLanguageName));

            ISPStdLibraryGenerator generator;
            if (product == ProductTypeEnum.SPConfig)
                generator = new SPConfigStdLibraryGenerator();
            else
                generator = new SPControlStdLibraryGenerator();
            return generator.Populate(stdLibrary, cultureInfo);
        }
    }
}
