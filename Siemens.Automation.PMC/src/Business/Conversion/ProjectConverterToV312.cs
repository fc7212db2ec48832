/*
 * Moves a project package to format version V312 by rewriting only its format version. The
 * file-path overload backs the file up, opens it read-write and hands it to the package overload,
 * which the interface's Convert also uses.
 */
using System;
using System.IO.Packaging;

namespace Siemens.Automation.PMC.Business.Conversion
{
    internal class ProjectConverterToV312 : ProjectConverter, IProjectPackageConverter
    {
        internal override ProjectConverterResult Do(string fileName)
        {
            BackupFile(fileName, ProjectHandler.ReleaseVersion.V311, true);
            using (Package package = Package.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
            {
                Do(package);
                return new ProjectConverterResult(true, fileName, null);
            }
        }

        internal void Do(Package package)
        {
            UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V312);
        }

        void IProjectPackageConverter.Convert(Package package)
        {
            Do(package);
        }

        /// <summary>
        /// Going back only sets the version to V311, and since Convert changes nothing else this
        /// fully reverses it.
        /// </summary>
        void IProjectPackageConverter.ConvertBack(Package package)
        {
            UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V311);
        }
    }
}
