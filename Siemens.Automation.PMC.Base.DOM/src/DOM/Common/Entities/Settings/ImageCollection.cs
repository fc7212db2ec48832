/*
 * Reads a configuration section's "Image" child elements into a collection of ImageElement
 * entries, keyed by each entry's Name attribute. The BasicMap type means entries are listed
 * directly in the XML, with no add, remove or clear directives. Callers can fetch an entry by
 * position or by name.
 */
using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    public sealed class ImageCollection : ConfigurationElementCollection
    {
        public const string elementName = "Image";

        protected override ConfigurationElement CreateNewElement()
        {
            return new ImageElement();
        }

        /// <summary>
        /// The Name attribute is the key, so lookups by name in the string indexer match against
        /// it.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ImageElement)element).Name;
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.BasicMap;
            }
        }

        protected override string ElementName
        {
            get
            {
                return elementName;
            }
        }

        new public ImageElement this[int index]
        {
            get
            {
                return (ImageElement)BaseGet(index);
            }
            set
            {
                // Replacing a slot removes the old entry first, then inserts the new one at the
                // same position.
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        new public ImageElement this[string Name]
        {
            get
            {
                // Returns null when no entry has that name.
                return (ImageElement)BaseGet(Name);
            }
        }
    }
}
