/*
 * Upgrades a project package to format version V37 and rounds two numeric properties of items with
 * typeId "4" or "5" to one decimal place. The file-path overload backs the file up under V36,
 * opens the package read-write and runs the package overload. No ConvertBack exists for this step.
 */
using System;
using System.IO.Packaging;
using System.Xml.Linq;
using System.Xml.XPath;
using Siemens.Automation.PMC.Business.Conversion.ProjectConversionHelper;
using System.Globalization;

namespace Siemens.Automation.PMC.Business.Conversion
{
    internal class ProjectConverterToV37 : ProjectConverter
    {
        internal override ProjectConverterResult Do(string fileName)
        {
            BackupFile(fileName, ProjectHandler.ReleaseVersion.V36, true);
            using (Package package = Package.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
            {
                Do(package);
                return new ProjectConverterResult(true, fileName, null);
            }
        }
		
		internal void Do(Package package)
        {
            UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V37);
            RoundZeroPointSupressionLevel(package);
        }

        void RoundZeroPointSupressionLevel(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Write, x => x.Attribute("typeId").Value == "4" || x.Attribute("typeId").Value == "5",
                 (id, propertiesXml) =>
                 {
                     RoundElement(propertiesXml, "//Property[@n='ZeroPointSupressionLevel']");
                     RoundElement(propertiesXml, "//Property[@n='ThresholdWorkHourCounter']");
                 });
        }

        static void RoundElement(XDocument propertiesXml, string element)
        {
            // Only the first XPath match is rounded, and a missing property is skipped.
            var toRound = propertiesXml.XPathSelectElement(element);
            if (toRound != null)
            {
                toRound.Value = RoundValue(toRound.Value);
            }
        }

        /// <summary>
        /// Parsing uses the invariant culture, so the stored text needs a dot as decimal separator,
        /// or Double.Parse throws. Math.Round rounds halves to even and "0.#" drops a trailing
        /// zero: "12.34" gives "12.3", "3.96" gives "4", and "0.25" gives "0.2".
        /// </summary>
        protected static string RoundValue(string toRoundValue)
        {
            Double parsedValue = Double.Parse(toRoundValue, CultureInfo.InvariantCulture);
            parsedValue = Math.Round(parsedValue, 1);
            return parsedValue.ToString("0.#", CultureInfo.InvariantCulture);
        }
    }
}
