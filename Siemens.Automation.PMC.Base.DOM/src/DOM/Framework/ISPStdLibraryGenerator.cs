using System.Globalization;

using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
	/// <summary>
	/// The generator fills a StandardLibrary with all kind of
	/// configurable elements (templates) determined in the implementation.
	/// </summary>
	public interface ISPStdLibraryGenerator
	{
		/// <summary>
		/// Fills the given StandardLibrary with configurable elements.
		/// </summary>
		/// <param name="stdLibrary">The library to be populated</param>
		/// <param name="cultureInfo">The language in which the library is to be created.</param>
		/// <returns>The populated library</returns>
		StandardLibrary Populate(StandardLibrary stdLibrary, CultureInfo cultureInfo);
	}
}
