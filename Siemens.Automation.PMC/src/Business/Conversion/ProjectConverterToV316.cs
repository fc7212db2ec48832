/*
 * Converts a project package between format versions: the file-based Do backs up the file as
 * V3.15, opens it read-write and runs the package Do, which leaves the package as it is, while
 * ConvertBack writes V3.15 as the format version.
 */
using System.IO.Packaging;

namespace Siemens.Automation.PMC.Business.Conversion
{
    internal class ProjectConverterToV316 : ProjectConverter, Conversion.IProjectPackageConverter
    {
        internal override ProjectConverterResult Do(string fileName)
        {
            BackupFile(fileName, ProjectHandler.ReleaseVersion.V315, true);
            using (Package package = Package.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
            {
                Do(package);
                return new ProjectConverterResult(true, fileName);
            }
        }

        internal void Do(Package package)
        {
        }

        void IProjectPackageConverter.Convert(Package package)
        {
            Do(package);
        }

        void IProjectPackageConverter.ConvertBack(Package package)
        {
            UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V315);
        }
    }
}
