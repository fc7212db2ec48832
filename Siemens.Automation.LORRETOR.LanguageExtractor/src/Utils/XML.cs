using System.Xml;
using System.Xml.Linq;

namespace Siemens.Automation.LORRETOR.Utils
{
    public static class XML
    {
        /// <summary>
        /// Takes prefix/namespace pairs, e.g. "xs", "http://www.w3.org/2001/XMLSchema".
        /// </summary>
        public static IXmlNamespaceResolver GetResolver(params string[] prefixesAndNamespaces)
        {
            var manager = new XmlNamespaceManager(new NameTable());
            for (int i = 0; i + 1 < prefixesAndNamespaces.Length; i += 2)
            {
                manager.AddNamespace(prefixesAndNamespaces[i], prefixesAndNamespaces[i + 1]);
            }
            return manager;
        }

        /// <summary>
        /// Does nothing when the element is missing.
        /// </summary>
        public static void SetValueSafe(this XElement element, string value)
        {
            if (element != null)
            {
                element.Value = value;
            }
        }
    }
}
