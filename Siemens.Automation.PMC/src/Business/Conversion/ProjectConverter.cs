/*
 * Base for project converters: each subclass's Do takes a project file and returns a
 * ProjectConverterResult, relying on the shared helpers here. The helpers set the old file or
 * folder aside under a backup name that does not collide with an existing one. They write the
 * target format version either into an XML project or into the Version.xml part of a package. They
 * also load a project XML file with one recovery attempt for bad character references in C
 * attributes.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using log4net;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Conversion
{
    internal abstract class ProjectConverter
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Implemented per source format; the returned result carries whether the conversion
        /// succeeded and which file now holds the project.
        /// </summary>
        internal abstract ProjectConverterResult Do(string fileName);

        protected void BackupDirectory(string directoryName)
        {
            Directory.Move(directoryName, GetBackupDirectory(directoryName));
        }

        protected void BackupFile(string fileName, ProjectHandler.ReleaseVersion releaseVersion, bool isCopy = false, bool overwrite = false)
        {
            // Moving is the default, which frees the original name so a converter can save the new
            // document there; copying keeps the original in place.
            if (isCopy || overwrite)
            {
                File.Copy(fileName, GetBackupFile(fileName, releaseVersion), overwrite);
            }
            else
            {
                File.Move(fileName, GetBackupFile(fileName, releaseVersion));
            }
        }

        protected static void UpdateProjectFormatVersion(XDocument document, ProjectHandler.ReleaseVersion releaseVersion)
        {
            // Requires a Project root element; the version is written with ToString(2), so two
            // components.
            document.Element("Project").SetAttributeValue(
                "ProjectFormatVersion",
                releaseVersion.GetProjectFormatVersion().ToString(2));
        }

        protected static void UpdateProjectFormatVersion(System.IO.Packaging.Package package, ProjectHandler.ReleaseVersion releaseVersion)
        {
            var uri = new Uri("/Version.xml", UriKind.Relative);
            using (var stream = package.GetPart(uri).GetStream())
            {
                var versionDocument = XDocument.Load(stream);
                versionDocument.Element("Version").Element("Format").SetValue(releaseVersion.GetProjectFormatVersion().ToString(2));
                // Load left the position at the end; truncating and rewinding makes Save replace
                // the part contents instead of appending, and leaves no tail of the old XML when
                // the new text is shorter.
                stream.SetLength(0);
                stream.Position = 0;

                versionDocument.Save(stream);
            }
        }

        private string GetBackupDirectory(string directoryName)
        {
            // Example: "Proj" becomes "Proj.backup", or "Proj.backup_1", "Proj.backup_2" and so on
            // while those already exist.
            var backup = directoryName + ".backup";
            var fileName = backup;
            var index = 1;
            while (Directory.Exists(fileName))
            {
                fileName = backup + "_" + index++;
            }
            return fileName;
        }

        private string GetBackupFile(string fileName, ProjectHandler.ReleaseVersion releaseVersion)
        {
            // The name is the file name, ".backup_" and the release version's string form, then
            // "_1", "_2" and so on while that name is taken.
            var backup = fileName + ".backup_" + releaseVersion;
            var result = backup;
            var index = 1;
            while (File.Exists(result))
            {
                result = backup + "_" + index++;
            }

            return result;
        }

        protected static XDocument LoadSplSafe(string fileName)
        {
            try
            {
                return XDocument.Load(fileName);
            }
            catch (XmlException ex)
            {
                // Recovery reads the raw text, empties every C attribute whose value contains a
                // hexadecimal character reference, and parses the result; if that is still not
                // valid XML, Parse throws to the caller.
                s_Logger.ErrorFormat("Error reading from spl project file, trying to strip invalid chars from C attribute: {0}", ex);
                using (var reading = new StreamReader(fileName))
                {
                    // Also check for character entities.
                    var pattern = "C=\"[^\"]*?&#x[0-9A-F]+;[^\"]*\"";
                    // Excluding quotes keeps a match inside one attribute value, and IgnoreCase
                    // also matches lowercase hex digits.
                    return XDocument.Parse(Regex.Replace(reading.ReadToEnd(), pattern, "C=\"\"", RegexOptions.IgnoreCase));
                }
            }
        }
    }
}
