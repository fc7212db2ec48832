/*
 * Holds one key and its content as a pair serialized as the XML attributes K and C, with a
 * parameterless constructor so XmlSerializer can create instances.
 */
using System.Diagnostics;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Business.Properties
{
    [DebuggerDisplay("K={K},C={C}")]
    public class Entry
    {
        [XmlAttribute]
        public string K { get; set; }

        [XmlAttribute]
        public string C { get; set; }

        public Entry() { }

        public Entry(string key, string content)
        {
            K = key;
            C = content;
        }
    }
}
