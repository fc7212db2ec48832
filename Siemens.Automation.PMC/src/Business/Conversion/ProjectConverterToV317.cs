/*
 * Moves a packaged project from format V316 to V317 by rewriting only its format version entry,
 * after keeping an overwriting backup of the V316 file. Through its package converter interface it
 * can also set the version back to V316.
 */
using Siemens.Automation.PMC.Business.Conversion.ProjectConversionHelper;
using System.IO.Packaging;
using System.Xml.XPath;

namespace Siemens.Automation.PMC.Business.Conversion
{
    internal class ProjectConverterToV317 : ProjectConverter, IProjectPackageConverter
    {
        internal override ProjectConverterResult Do(string fileName)
        {
            BackupFile(fileName, ProjectHandler.ReleaseVersion.V316, true, overwrite: true);

            using (Package package = Package.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
            {
                Do(package);

                return new ProjectConverterResult(true, fileName, null);
            }
        }

        internal void Do(Package package)
        {
            UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V317);
        }

        void IProjectPackageConverter.Convert(Package package)
        {
            Do(package);
        }

        /// <summary>
        /// Only the version entry is set back, because the forward step changes nothing else in the
        /// package.
        /// </summary>
        void IProjectPackageConverter.ConvertBack(Package package)
        {
            UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V316);
        }
    }
}
