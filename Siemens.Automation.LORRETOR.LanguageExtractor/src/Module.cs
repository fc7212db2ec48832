/*
 * Base for a language module: it keeps one key-to-text dictionary per category, fills them through
 * Add, looks entries up by namespace and resource name, and writes them out as XML. A key is the
 * namespace, the separator and the resource name, or only the resource name when the namespace is
 * empty, and lookups build keys the same way. Subclasses supply the element name and attributes
 * used by ToXml, and the element name also selects the length limits.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Siemens.Automation.LORRETOR.Utils;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.LORRETOR.LanguageExtractor
{
    internal abstract class Module : IEnumerable<KeyValuePair<string, string>>
    {
        internal abstract string Name { get; }

        internal Extractor Extractor { get; private set; }

        internal ExtractFilter Filter { get; private set; }


        private readonly Dictionary<LanguageCategory, Dictionary<string, string>> m_Dictionary = new Dictionary<LanguageCategory, Dictionary<string, string>>();

        protected Module(Extractor extractor, ExtractFilter filter = ExtractFilter.Default)
        {
            Extractor = extractor;
            Filter = filter;
        }

        internal bool ContainsName(string namespaceName, string resourceName)
        {
            string fullName = (namespaceName.IsNotNullOrEmpty() ? namespaceName + LanguageExtractor.Extractor.NsSeparator : "") + resourceName;

            // Looks in every category, so a name present in any one of them counts.
            return m_Dictionary.Values.Any(x => x.ContainsKey(fullName));
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            // Enumerates the entries of all categories together, sorted by key, so a key stored
            // under two categories appears twice.
            return m_Dictionary.Values.SelectMany(x => x).OrderBy(x => x.Key).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal IEnumerable<System.Tuple<string, string>> Get(LanguageCategory category)
        {
            // The indexer throws KeyNotFoundException for a category that was never passed to Add.
            foreach (var item in m_Dictionary[category])
            {
                yield return System.Tuple.Create(item.Key, item.Value);
            }
        }

        /// <summary>
        /// An empty namespace means the key is the bare resource name, matching how Add builds it.
        /// Returns null when not found.
        /// </summary>
        internal string Get(string namespaceName, string resourceName)
        {
            var fullResourceName = (namespaceName.IsNotNullOrEmpty() ? namespaceName + LanguageExtractor.Extractor.NsSeparator : "") + resourceName;
            string value = null;

            // If a key is in several categories, the first one met in dictionary enumeration order
            // wins.
            foreach (var x in m_Dictionary.Values)
            {
                if (x.TryGetValue(fullResourceName, out value))
                {
                    break;
                }
            }

            return value;
        }

        internal virtual string GetModuleName()
        {
            return "Module";
        }

        internal XElement ToXml()
        {
            var lf = new List<XElement>();

            // Categories are ordered by enum value, Texts first. Each Text carries its key, a
            // maxLength from GetMaxLength for this module name and value, and the value as CDATA.
            foreach (var x in m_Dictionary.OrderBy(x => x.Key))
            {
                var texts = (from y in x.Value.OrderBy(z => z.Key)
                             select new XElement(LanguageExtractor.Extractor.NsDefault + "Text",
                                                 new XAttribute("name", y.Key),
                                                 new XAttribute("maxLength", x.Key.GetMaxLength(GetModuleName(), y.Value)),

                                        new XCData(y.Value)));
                            

                lf.Add(new XElement(LanguageExtractor.Extractor.NsDefault + x.Key.ToString(), texts));
            }

            // The base GetModuleAttributes returns null, which XElement content ignores, so only
            // subclasses add attributes.
            return new XElement(LanguageExtractor.Extractor.NsDefault + GetModuleName(), GetModuleAttributes(), lf);
        }

        protected virtual IEnumerable<XAttribute> GetModuleAttributes()
        {
            return null;
        }

        protected void Add(LanguageCategory category, string namespaceName, string resourceName, string value)
        {
            Dictionary<string, string> dictionary;

            if (!m_Dictionary.TryGetValue(category, out dictionary))
            {
                dictionary = new Dictionary<string, string>();
                m_Dictionary.Add(category, dictionary);
            }

            var key = (namespaceName.IsNullOrEmpty() ? "" : namespaceName + LanguageExtractor.Extractor.NsSeparator) + resourceName;
            string existingValue;

            // Adding an identical key and value again does nothing, while the same key with
            // another value in the same category throws; the same key in a different category is
            // accepted.
            if (dictionary.TryGetValue(key, out existingValue))
            {
                if (existingValue != value)
                {
                    throw new System.Exception(string.Format("Entry {0} already exists with different value '{1}'/'{2}'", key, existingValue, value));
                }
            }
            else
            {
                dictionary.Add(key, value);
            }
        }
    }
}
