/*
 * Declares a contract that takes a StandardLibrary and a CultureInfo and returns a populated
 * StandardLibrary.
 */
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using System.Globalization;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    public interface ISPStdLibraryGenerator
    {
        StandardLibrary Populate(StandardLibrary stdLibrary, CultureInfo cultureInfo);
    }
}
