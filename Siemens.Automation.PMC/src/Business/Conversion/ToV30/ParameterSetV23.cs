/*
 * Looks up the V2.3 format string of a named parameter for each device type. Five embedded XML
 * resources are loaded into a list of dictionaries, and the load order sets the index that
 * GetFormat picks from the device type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Utils;
using System.Xml.Linq;

namespace Siemens.Automation.PMC.Business.Conversion.ToV30
{
    internal class ParameterSetV23
    {
        private readonly List<Dictionary<String, String>> m_NameFormats = new List<Dictionary<String, String>>();

        /// <summary>
        /// ReadAll must run before GetFormat. The order of the calls here gives indexes 0 to 4, and
        /// these must match the switch in GetFormat.
        /// </summary>
        internal ParameterSetV23 ReadAll()
        {
            Read("V23_PAC3100.xml");
            Read("V23_PAC3200.xml");
            Read("V23_PAC4200.xml");
            Read("V23_Sentron3VL.xml");
            Read("V23_Sentron3WL.xml");
            return this;
        }

        internal string GetFormat(string deviceType, string name)
        {
            // An unlisted device type stays at index 0 and so uses the PAC3100 table.
            var index = 0;
            switch (deviceType)
            {
                case "PAC3100Device":
                    index = 0;
                    break;

                case "PAC3200Device":
                    index = 1;
                    break;

                case "PAC4200Device":
                    index = 2;
                    break;

                case "Sentron3VLDevice":
                    index = 3;
                    break;

                case "Sentron3WLDevice":
                    index = 4;
                    break;
            }

            String format;
            // TryGetValue leaves format null when the name is absent, so callers get null for
            // unknown names.
            m_NameFormats[index].TryGetValue(name, out format);
            return format;
        }

        private void Read(String resourceName)
        {
            using (var sr = (new ResourceFile(resourceName)).CreateReader())
            {
                // Only the Item elements under the first PropertyTree are read. First throws
                // InvalidOperationException if the resource has no PropertyTree, and a duplicate
                // Name makes ToDictionary throw.
                var values = from item in XDocument.Load(sr).Descendants("PropertyTree").First().Descendants("Item")
                             select new
                                     {
                                         Name = item.GetAttributeValue("Name", ""),
                                         Format = item.GetAttributeValue("Format", ""),
                                     };

                m_NameFormats.Add(values.ToDictionary(x => x.Name, x => x.Format));
            }
        }
    }
}
