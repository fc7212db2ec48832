/*
 * Defines a configuration section whose unnamed default collection holds SystemMessage elements
 * taken straight from the section body; the collection creates each element while reading, keys it
 * by Name, and lets callers get an element by position or by name, or replace one by position.
 */
using System;
using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Settings
{
    /// <summary>
    /// This section handler allows addition and reading of any number of 
    /// SystemMessageElements.
    /// </summary>
    public sealed class SystemMessageSectionHandler : ConfigurationSection
    {
        public const string SECTIONNAME = "SystemMessages";

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="T:SystemMessageSectionHandler"/> class.
        /// </summary>
        public SystemMessageSectionHandler()
            : base()
        {
        }

        /// <summary>
        /// The empty property name together with IsDefaultCollection puts SystemMessage elements
        /// directly under the section element instead of inside a named child.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public SystemMessageCollection SystemMessageCollection
        {
            get
            {
                return (SystemMessageCollection)this[""];
            }
        }
    }

    public sealed class SystemMessageCollection : ConfigurationElementCollection
    {
        public const string elementName = "SystemMessage";

        /// <summary>
        /// The configuration system calls this for each SystemMessage child it reads and then fills
        /// the returned element from it.
        /// </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            return new SystemMessageElement();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            // Name is the key used by the string indexer below.
            return ((SystemMessageElement)element).Name;
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                // BasicMap lists children as plain SystemMessage tags with no add, remove or clear
                // tags, which is why ElementName must give the tag name.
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
        public SystemMessageElement this[int index]
        {
            get
            {
                return (SystemMessageElement)BaseGet(index);
            }
            set
            {
                if (BaseGet(index) != null)
                {
                    // Any element at this index is removed before the add, so the new element
                    // takes over that position.
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        /// <summary>
        /// Gets element by key.
        /// </summary>
        public new SystemMessageElement this[string Name]
        {
            get
            {
                // Looks the element up by the Name key set in GetElementKey.
                return (SystemMessageElement)BaseGet(Name);
            }
        }
    }
}
