using System;
using System.IO.Packaging;
using System.Xml.Linq;
using System.Xml.XPath;
using Siemens.Automation.PMC.Business.Properties;



namespace Siemens.Automation.PMC.Business.Conversion
{
   /// <summary>
   /// ProjectConverterToV311: Conversion method for package containing V3.10
   /// 
   /// Changes in V3.11: The package format is the same as in V3.10 (incl. the fixed Firmware Version of 3WL10)
   /// </summary>
   internal class ProjectConverterToV311 : ProjectConverter, Conversion.IProjectPackageConverter
   {
      /// <summary>
      /// Convert the project from 3.10 to 3.11
      /// </summary>
      /// <param name="fileName">File name of a .pmp project file
      /// Use this entry point for an offline conversion of a project from 3.10 to 3.11</param>
      /// <returns>Project Conversion result</returns>
      internal override ProjectConverterResult Do(string fileName)
      {
         BackupFile(fileName, ProjectHandler.ReleaseVersion.V310, true);
         using (Package package = Package.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
         {
            Do(package);
            return new ProjectConverterResult(true, fileName);
         }
      }

      /// <summary>
      /// Convert the project from 3.10 to 3.11
      /// </summary>
      /// <param name="package">The package to be converted</param>
      internal void Do(Package package)
      {
         // The V3.10 and V3.11 formats are the same, so only the version number changes, in both
         // directions.
         UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V311);
      }

      void IProjectPackageConverter.Convert(Package package)
      {
         Do(package);
      }

      void IProjectPackageConverter.ConvertBack(Package package)
      {
         UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V310);
      }
   }
}
