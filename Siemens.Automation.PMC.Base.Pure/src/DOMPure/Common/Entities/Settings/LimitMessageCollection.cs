/*
 * Holds the LimitMessage entries of a configuration section as a BasicMap collection keyed by each
 * element's Name, with access by position and by name.
 */
using System.Configuration;
using log4net;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Settings
{
    public sealed class LimitMessageCollection : ConfigurationElementCollection
    {
        public const string elementName = "LimitMessage";
        protected override ConfigurationElement CreateNewElement()
        {
            return new LimitMessageElement();
        }

        /// <summary>
        /// Name is the key used by the map and by BaseGet(string), so entries are told apart by
        /// Name.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((LimitMessageElement)element).Name;
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.BasicMap;
            }
        }

        /// <summary>
        /// A BasicMap collection reads its child elements under this tag name, LimitMessage,
        /// instead of add, remove and clear tags.
        /// </summary>
        protected override string ElementName
        {
            get
            {
                return elementName;
            }
        }

        public LimitMessageElement this[int index]
        {
            get
            {
                return (LimitMessageElement)BaseGet(index);
            }
            // Replaces the entry at index: an existing entry is removed first, then value is
            // inserted at the same position.
            set
            {
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        /// <summary>
        /// Returns null when no entry has the given Name.
        /// </summary>
        public new LimitMessageElement this[string Name]
        {
            get
            {
                return (LimitMessageElement)BaseGet(Name);
            }
        }
    }
}
