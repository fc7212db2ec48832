/*
 * Upgrades a V30 project to V31 by changing only the format version; the file-path overload moves
 * the original to a V30-named backup and saves the updated document under the original name.
 */
using System.Xml.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Conversion
{
    internal class ProjectConverterToV31 : ProjectConverter
    {
        internal override ProjectConverterResult Do(string fileName)
        {
            var document = LoadSplSafe(fileName);

            Do(document);

            BackupFile(fileName, ProjectHandler.ReleaseVersion.V30);

            document.Save(fileName);

            return new ProjectConverterResult(true, fileName);
        }

        internal void Do(XDocument document)
        {
            UpdateProjectFormatVersion(document, ProjectHandler.ReleaseVersion.V31);
        }
    }
}
