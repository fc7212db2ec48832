/*
 * Maps V2.0 parameter names to V2.1 names for each device type. Four embedded XML resources are
 * loaded into a list of dictionaries, and the order in which they load fixes each device type's
 * index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Utils;
using System.Xml.Linq;

namespace Siemens.Automation.PMC.Business.Conversion.ToV21
{
    internal class ParametersMatching
    {
        private readonly List<Dictionary<String, String>> m_NameToName = new List<Dictionary<String, String>>();

        /// <summary>
        /// ReadAll must run before GetNameV21. The order of the calls here gives indexes 0 to 3,
        /// and these must match the switch in GetNameV21.
        /// </summary>
        internal ParametersMatching ReadAll()
        {
            Read("3VLParametersMatching.xml");
            Read("3WLParametersMatching.xml");
            Read("PAC3200ParametersMatching.xml");
            Read("PAC4200ParametersMatching.xml");
            return this;
        }

        internal string GetNameV21(String deviceType, String nameV20)
        {
            // An unlisted device type stays at index 0 and so uses the 3VL table.
            var index = 0;
            switch (deviceType)
            {
                case "Sentron3VLDevice":
                    index = 0;
                    break;
                case "Sentron3WLDevice":
                    index = 1;
                    break;

                case "PAC3200Device":
                    index = 2;
                    break;

                case "PAC4200Device":
                    index = 3;
                    break;
            }

            String nameV21;
            if (m_NameToName[index].TryGetValue(nameV20, out nameV21))
                return nameV21;

            // A name with no mapping is returned unchanged.
            return nameV20;
        }

        private void Read(String resourceName)
        {
            using (var sr = (new ResourceFile(resourceName)).CreateReader())
            {
                var values = from item in XDocument.Load(sr).Descendants("DeviceParameter")
                             select new
                                     {
                                         NameV20 = item.GetAttributeValue("OldKey", ""),
                                         NameV21 = item.GetAttributeValue("NewKey", ""),
                                     };

                // ToDictionary throws ArgumentException if a resource lists the same OldKey twice.
                m_NameToName.Add(values.ToDictionary(x => x.NameV20, x => x.NameV21));
            }
        }
    }
}
