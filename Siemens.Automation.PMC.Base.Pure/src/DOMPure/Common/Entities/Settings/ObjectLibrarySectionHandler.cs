/*
 * Defines a configuration section whose unnamed default collection holds ObjectLibrary elements
 * read from the section body; the collection creates each element, keys it by Name and offers
 * lookups by index or name.
 */
using System;
using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Settings
{
    public sealed class ObjectLibrarySectionHandler : ConfigurationSection
    {
        public static string SECTIONNAME = "ObjectLibraries";

        /// <summary>
        /// The empty name with IsDefaultCollection lets ObjectLibrary elements sit directly inside
        /// the section, with no wrapping collection element.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public ObjectLibraryElementCollection ObjectLibraryElementCollection
        {
            get
            {
                return (ObjectLibraryElementCollection)this[""];
            }
        }
    }

    public sealed class ObjectLibraryElementCollection: ConfigurationElementCollection
    {
        public const string elementName = "ObjectLibrary";

        protected override ConfigurationElement CreateNewElement()
        {
            return new ObjectLibraryElement();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            // Name is the key that the string indexer below looks up.
            return ((ObjectLibraryElement)element).Name;
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                // BasicMap means children are written as plain ObjectLibrary tags without add,
                // remove or clear tags, so ElementName supplies that tag.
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

        /// <summary>
        /// Gets or Sets element by index.
        /// </summary>
        public ObjectLibraryElement this[int index]
        {
            get
            {
                return (ObjectLibraryElement)BaseGet(index);
            }
            set
            {
                // Any element at this index is removed first so the new one takes its place
                // instead of pushing it down.
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        /// <summary>
        /// Gets element by key.
        /// </summary>
        public new ObjectLibraryElement this[string Name]
        {
            get
            {
                return (ObjectLibraryElement)BaseGet(Name);
            }
        }
    }
}
