/*
 * Stores project header values read from the export's root element, keyed by InfoName. The first
 * value added for a name wins. Get returns an empty string for names never added.
 * AssignSimarisProjectAttributes copies the stored values into the project item's name,
 * description, planner and customer properties. Because missing values are empty strings, those
 * properties are then set to empty rather than left unchanged.
 */
using System.Linq;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.SimarisImport
{
    internal class SimarisFileHeaderInformationCollection
    {
        private readonly List<SimarisFileHeaderInformation> m_InfoCollection = new List<SimarisFileHeaderInformation>();

        internal enum InfoName
        {
             SimarisProductVersion, Country, CreationSystem, Customer, CustomerCity,
            LastModified, PlanningOffice, ProjectComment, ProjectName, User, ProjectShortDescription
        }

        /// <summary>
        /// Linear search; the list holds at most one entry per InfoName.
        /// </summary>
        public string Get(InfoName name)
        {
            var foundEntry = m_InfoCollection.FirstOrDefault(x=>x.Name == name);
            if (foundEntry == null)
            {
                return "";
            }
            return foundEntry.Value;
        }

        /// <summary>
        /// A later Add for a name that already has an entry is ignored rather than replacing it.
        /// </summary>
        public void Add(InfoName name, string value)
        {
            if (m_InfoCollection.All(x => x.Name != name))
            {
                m_InfoCollection.Add(new SimarisFileHeaderInformation(name, value));
            }
        }

        private class SimarisFileHeaderInformation
        {
            public InfoName Name { get; private set; }
            public string Value { get; private set; }

            public SimarisFileHeaderInformation(InfoName name, string value)
            {
                Name = name;
                Value = value; 
            }
        }

        /// <summary>
        /// The description joins non-blank parts with ", ": creation system with version, short
        /// description, last-modified text and comment. Example: CreationSystem "X", version "1.0",
        /// short description empty, LastModified empty and comment "c" give "X 1.0, c". If both
        /// system and version are empty, their part is a single space, which the whitespace filter
        /// drops.
        /// </summary>
        public void AssignSimarisProjectAttributes(IProjectItemHandle handle)
        {
            ProjectItem projectItem = handle.GetRawBody();
            projectItem.ParameterSetProperties.Get<IProperty>("Name").Value.SetValue(Get(InfoName.ProjectName));

            List<string> descriptionParts = new List<string>();
            descriptionParts.Add(Get(InfoName.CreationSystem) + " " + Get(InfoName.SimarisProductVersion));
            descriptionParts.Add(Get(InfoName.ProjectShortDescription));
            var stringToDateParsed = Get(InfoName.LastModified);
            if (!string.IsNullOrEmpty(stringToDateParsed))
            {
                // XmlConvert parses the stored text as an XML date-time and converts it to UTC,
                // throwing FormatException on text it cannot read. ToString then formats the date
                // with the current culture.
                var dateTime = System.Xml.XmlConvert.ToDateTime(stringToDateParsed, System.Xml.XmlDateTimeSerializationMode.Utc);
                descriptionParts.Add(Siemens.Automation.PMC.Properties.Resource.LastModificationDateText + " " + dateTime.ToString());
            }
            descriptionParts.Add(Get(InfoName.ProjectComment));
            projectItem.ParameterSetProperties.Get<IProperty>("Description").Value.SetValue(string.Join(", ", descriptionParts.Where(s => !string.IsNullOrWhiteSpace(s))));

            projectItem.ParameterSetProperties.Get<IProperty>("Planner/Name").Value.SetValue(Get(InfoName.User));
            projectItem.ParameterSetProperties.Get<IProperty>("Planner/Company").Value.SetValue(Get(InfoName.PlanningOffice));
            projectItem.ParameterSetProperties.Get<IProperty>("User/Company").Value.SetValue(Get(InfoName.Customer));
            projectItem.ParameterSetProperties.Get<IProperty>("User/Address/City").Value.SetValue(Get(InfoName.CustomerCity));
            projectItem.ParameterSetProperties.Get<IProperty>("User/Address/Country").Value.SetValue(Get(InfoName.Country));

            handle.IsAdjusted = false;
        }
    }
}
