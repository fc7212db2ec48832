/*
 * Upgrades a project XML document to the V30 format in place. Do(string) loads the file, runs the
 * in-memory steps, moves the original to a backup and saves under the original name. Do(XDocument)
 * runs the steps in a fixed order: set the format version, add master data from project
 * attributes, normalise parameter values by format, rename a device whose name matches the project
 * name, and replace the page layer shapes with serialized report properties. Date parameters
 * record their original text in a dictionary so that a Time parameter handled later can still read
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Globalization;
using System.IO;
using System.Text;
using Siemens.Automation.PMC.Business.Conversion.ToV30;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Conversion
{
    internal class ProjectConverterToV30 : ProjectConverter
    {
        /// <summary>
        /// Keyed by Date parameter element; the value is its text before reformatting, which the
        /// Time case reads back.
        /// </summary>
        private readonly Dictionary<XElement, string> m_OldParameterValues;
        /// <summary>
        /// Set only by Do(string); when Do(XDocument) is called directly it stays null and the name
        /// fallback yields an empty string.
        /// </summary>
        private string m_FileName;

        public ProjectConverterToV30()
        {
            m_OldParameterValues = new Dictionary<XElement, string>();
        }

        internal override ProjectConverterResult Do(string fileName)
        {
            this.m_FileName = fileName;

            var document = LoadSplSafe(fileName);

            Do(document);

            // Runs before Save: the move frees the original path, and the backup name carries the
            // source release V231.
            BackupFile(fileName, ProjectHandler.ReleaseVersion.V231);

            document.Save(fileName);

            return new ProjectConverterResult(true, fileName);
        }

        internal void Do(XDocument document)
        {
            UpdateProjectFormatVersion(document, ProjectHandler.ReleaseVersion.V30);
            this.ConvertProjectProperties(document);
            ConvertParameterValues(document);
            ConvertNames(document);
            ConvertPageLayersToReportProperties(document);
        }

        private void ConvertProjectProperties(XDocument document)
        {
            XElement project = document.Element("Project");
            List<XElement> content = new List<XElement>();

            // Uses the ProjectName attribute, else the file name without extension;
            // Path.GetFileNameWithoutExtension(null) returns null, hence the ?? "".
            string name = project.GetAttributeValue("ProjectName", "");
            if (string.IsNullOrEmpty(name))
            {
                name = Path.GetFileNameWithoutExtension(m_FileName) ?? "";
            }
            content.Add(new XElement("P", new XAttribute("K", "Name"), new XAttribute("C", name)));
            content.Add(new XElement("P", new XAttribute("K", "Description"), new XAttribute("C", project.GetAttributeValue("Description", ""))));
            content.Add(new XElement("P", new XAttribute("K", "Version"), new XAttribute("C", project.GetAttributeValue("Version", ""))));

            // Appended as Project/MasterData/Parameters with three P entries keyed Name,
            // Description and Version, each value held in C.
            project.Add(new XElement("MasterData",
                new XElement("Parameters", content)));
        }

        private void ConvertParameterValues(XDocument document)
        {
            var parameterSetV23 = new ParameterSetV23().ReadAll();
            var xmlns = (XNamespace)"http://www.w3.org/2001/XMLSchema-instance";

            foreach (var item in document.XPathSelectElements("./Project/DeviceTree//Item"))
            {
                // Every Item needs an xsi:type attribute, whose value is the usage id; a missing
                // attribute makes .Value throw.
                var usageId = item.Attribute(xmlns + "type").Value;

                foreach (var parameter in item.XPathSelectElements("./Parameters/P"))
                {
                    var key = parameter.GetAttributeValue("K", "");
                    // The format is looked up by usage id and key; any format not listed below
                    // leaves the value unchanged.
                    var format = parameterSetV23.GetFormat(usageId, key);

                    switch (format)
                    {
                        case "Integer":
                        case "Integer_":
                        case "Unsigned":
                        case "Float":
                            // Comma decimal separators become dots, for example "3,5" to "3.5";
                            // every comma in the value is replaced.
                            parameter.SetAttributeValue("C", parameter.GetAttributeValue("C", "").Replace(',', '.'));
                            break;

                        case "Date":
                            // The original text is stored before reformatting, because a Time
                            // parameter processed later needs the date in its source culture form.
                            m_OldParameterValues.Add(parameter, parameter.GetAttributeValue("C", ""));
                            ConvertParameterValueDate(parameter, "d");
                            break;

                        case "Time":
                            // Pairs by name, for example key "StartTime" looks for a sibling
                            // "StartDate"; every "Time" in the key is replaced.
                            var dateName = parameter.GetAttributeValue("K", "").Replace("Time", "Date");
                            var dateParameter = parameter.Parent.Elements("P")
                                .FirstOrDefault(x => x.GetAttributeValue("K", "") == dateName);
                            if (dateParameter != null)
                            {
                                string currentDateValue;
                                // Prefers the stored original, since a Date already converted here
                                // holds only the invariant date; without a matching Date parameter
                                // the Time value itself is reformatted.
                                if (!m_OldParameterValues.TryGetValue(dateParameter, out currentDateValue))
                                {
                                    currentDateValue = dateParameter.GetAttributeValue("C", "");
                                }
                                parameter.SetAttributeValue("C", currentDateValue);
                            }
                            // Format "T" keeps only the time of day, so a combined value such as
                            // "24.12.2015 14:30" becomes "14:30:00".
                            ConvertParameterValueDate(parameter, "T");
                            break;

                        case "Timestamp":
                            // An empty format gives the general invariant form with date and time,
                            // for example "12/24/2015 14:30:00".
                            ConvertParameterValueDate(parameter, "");
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        private void ConvertNames(XDocument document)
        {
            var projectName = document.GetElement("Project").GetAttributeValue("ProjectName", "");

            var allNameElements = document.XPathSelectElements("//Item/Parameters/P[@K='Name']").ToArray();
            // Only the first device Name equal to the project name is renamed.
            var projectNameElement = allNameElements.FirstOrDefault((x) => x.GetAttributeValue("C", "") == projectName);
            if (projectNameElement != null)
            {
                // The set includes the clashing name itself, so the loop runs at least once: with
                // project "Plant" and devices "Plant" and "Plant #2", the device becomes "Plant
                // #3".
                var allNames = new HashSet<string>(allNameElements.Select((x) => x.GetAttributeValue("C", "")));
                var index = 2;
                var newName = projectName;
                while (allNames.Contains(newName))
                {
                    newName = string.Format("{0} #{1}", projectName, index++);
                }
                projectNameElement.SetAttributeValue("C", newName);
            }
        }

        private static void ConvertParameterValueDate(XElement parameter, string format)
        {
            var value = parameter.GetAttributeValue("C", "");
            DateTime parseResult;
            // A slash selects day-first British parsing, otherwise German; "24/12/2015" and
            // "24.12.2015" both parse as 24 December 2015 and, with "d", become "12/24/2015".
            var currentCulture = new CultureInfo(value.Contains("/") ? "en-GB" : "de-DE", false);
            // A value that cannot be parsed is left as it is.
            if (DateTime.TryParse(value, currentCulture, DateTimeStyles.None, out parseResult))
            {
                parameter.SetAttributeValue("C", parseResult.ToString(format, CultureInfo.InvariantCulture));
            }
        }

        private static void ConvertPageLayersToReportProperties(XDocument document)
        {
            var reportProperties = new ReportProperties();
            var shapes = document.XPathSelectElements("./Project/PageLayers/Shape").ToArray();
            // Defaults are created only when shapes exist; a project without shapes still gets an
            // empty ReportProperties element appended.
            if (shapes.Any())
            {
                reportProperties = CreateDefaultReportProperties();
            }

            foreach (var shape in shapes)
            {
                var name = shape.GetAttributeValue("Name", "");
                // Shape names not listed here are skipped.
                switch (name)
                {
                    case "CockpitName":
                        ConvertShapeToReportPropertyTextBase(shape, reportProperties, "ViewName");
                        break;

                    // Matched as spelled; maps to the ProjectFolder entry.
                    case "ProjetFolder":
                        ConvertShapeToReportPropertyTextBase(shape, reportProperties, "ProjectFolder");
                        break;

                    case "ProjectFilename":
                        ConvertShapeToReportPropertyTextBase(shape, reportProperties, "ProjectFileName");
                        break;

                    case "PageCounter":
                        ConvertShapeToReportPropertyTextBase(shape, reportProperties, "PageInfo");
                        break;

                    case "DeviceName":
                    case "ProjectName":
                    case "ProjectDescription":
                    case "ProjectVersion":
                    case "Timestamp":
                        ConvertShapeToReportPropertyTextBase(shape, reportProperties, name);
                        break;
                    case "Logo":
                        var image = reportProperties.Get<ReportPropertyImage>(name);
                        // The logo takes the outline size, the visibility and the Image attribute
                        // text unchanged.
                        image.Size = shape.Element("Outline").Element("Size").ToType<System.Drawing.Size>();
                        image.Visible = Convert.ToBoolean(shape.GetAttributeValue("Visible", ""));
                        image.XmlImage = shape.GetAttributeValue("Image", "");
                        break;
                }
            }

            // Remove PageLayers after conversion
            document.Element("Project").GetElement("PageLayers").RemoveSafe();

            // Serialized with root name ReportProperties into a string, then loaded back as an
            // XElement so it can be appended under Project.
            var serializer = new XmlSerializer(typeof(ReportProperties), new XmlRootAttribute("ReportProperties"));
            var stringBuilder = new StringBuilder();
            using (var stringWriter = new StringWriter(stringBuilder))
            {
                serializer.Serialize(stringWriter, reportProperties);
            }

            using (var reader = new StringReader(stringBuilder.ToString()))
            {
                document.Element("Project").Add(XElement.Load(reader));
            }
        }

        private static void ConvertShapeToReportPropertyTextBase(XElement shape, ReportProperties reportProperties, string id)
        {
            // Looks up by ID an entry created by CreateDefaultReportProperties; the font comes
            // from the TextFont element and its Color attribute is copied as text.
            var text = reportProperties.Get<ReportPropertyTextBase>(id);
            text.FontXml = new ReportFontXml(shape.Element("TextFont").ToType<TextFont>().GetFont());
            text.FontColorXml = shape.Element("TextFont").GetAttributeValue("Color", "");
            // Visible must hold Boolean text such as "True"; a missing attribute gives "" and
            // Convert.ToBoolean throws a FormatException.
            text.Visible = Convert.ToBoolean(shape.GetAttributeValue("Visible", ""));
        }

        private static ReportProperties CreateDefaultReportProperties()
        {
            // Ten entries whose IDs are the ones the shape conversion looks up; the hidden text
            // entries keep the default placement.
            var reportProperties = new ReportProperties
            {
                new ReportPropertyText
                {
                    ID = "ViewName",
                    Placement = ReportPropertyPlacement.TopMiddle,
                    Visible = true
                },
                new ReportPropertyText
                {
                    ID = "DeviceName",
                    Placement = ReportPropertyPlacement.TopLeft,
                    Visible = true
                },
                new ReportPropertyText
                {
                    ID = "ProjectName",
                    Visible = false
                },
                new ReportPropertyText
                {
                    ID = "ProjectFileName",
                    Placement = ReportPropertyPlacement.BottomLeft,
                    Visible = true
                },
                new ReportPropertyText
                {
                    ID = "ProjectFolder",
                    Visible = false
                },
                new ReportPropertyText
                {
                    ID = "ProjectDescription",
                    Visible = false
                },
                new ReportPropertyText
                {
                    ID = "ProjectVersion",
                    Visible = false
                },
                new ReportPropertyPageInfo
                {
                    ID = "PageInfo",
                    Placement = ReportPropertyPlacement.BottomMiddle,
                    Visible = true
                },
                new ReportPropertyDateInfo
                {
                    ID = "Timestamp",
                    Placement = ReportPropertyPlacement.TopRight,
                    Visible = true
                },
                new ReportPropertyImage
                {
                    ID = "Logo",
                    Placement = ReportPropertyPlacement.BottomRight,
                    Visible = true
                }
            };

            return reportProperties;
        }
    }
}
