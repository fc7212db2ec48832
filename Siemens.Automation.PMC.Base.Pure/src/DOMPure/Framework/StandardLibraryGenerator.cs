using System.Globalization;
using System.IO;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Settings;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.InterfacesPure;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    /// <summary>
    /// Creates the standard library named in the object library settings and lets the generator fill it.
    /// </summary>
    public class StandardLibraryGenerator
    {
        public static StandardLibrary Generate(CultureInfo cultureInfo, ProductTypeEnum product)
        {
            ObjectLibrarySectionHandler osh = SPCPreferences.Instance.GetSection(ObjectLibrarySectionHandler.SECTIONNAME) as ObjectLibrarySectionHandler;
            ObjectLibraryElement ole = osh.ObjectLibraryElementCollection[0];
            StandardLibrary stdLibrary = new StandardLibrary(product, ole.FileName, "",
                Path.Combine(ole.FilePath, cultureInfo.TwoLetterISOLanguageName));
            ISPStdLibraryGenerator generator = new SPConfigStdLibraryGenerator();
            return generator.Populate(stdLibrary, cultureInfo);
        }
    }
}
