/*
 * Reads the format version of a project package from its Version.xml part, opening either a file
 * (read-only, shared for reading) or a memory stream as a System.IO.Packaging package. Both
 * overloads dispose the package after GetFormatVersionFromPackage parses the text of
 * Version/Format into a Version. A missing part or element, or text that does not parse, throws.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Reflection;
using System.Xml.Linq;
using Siemens.Automation.PMC.Utils;
using log4net;

namespace Siemens.Automation.PMC.Business
{
  internal static class StorageHelper
  {
    internal static readonly Uri VersionUri = new Uri("/Version.xml", UriKind.Relative);

    static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    internal static Version GetFormatVersion(string fileName)
    {
      using (Package package = Package.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        return GetFormatVersionFromPackage(package);
      }
    }

    internal static Version GetFormatVersion(MemoryStream ms)
    {
      using (Package package = Package.Open(ms, FileMode.Open, FileAccess.Read))
      {
        return GetFormatVersionFromPackage(package);
      }
    }

    private static Version GetFormatVersionFromPackage(Package package)
    {
      using (Stream stream = package.GetPart(VersionUri).GetStream())
      {
        return new Version(XDocument.Load(stream).Element("Version").Element("Format").Value);
      }
    }
  }
}
