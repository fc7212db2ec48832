/*
 * Defines a configuration section whose default collection holds UnitElement entries, each written
 * as a child element named Unit and keyed by its Name. The section reads that collection through
 * its unnamed default property. The collection supplies new elements, their keys and the element
 * name that the configuration system uses while parsing. Entries can be reached by position or by
 * name.
 */
using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Settings
{
    /// <summary>
    /// Summary description for UnitSectionHandler.
    /// </summary>
    class UnitSectionHandler : ConfigurationSection
    {
        #region Sectionname-Property

        public UnitSectionHandler()
        {
        }

        /// <summary>
        /// Name of the section, held as a writable static field rather than as a constant.
        /// </summary>
        public static string SECTIONNAME = "Unit";

        #endregion

        #region Unit-Property
        /// <summary>
        /// Gets the collection of units defined in this section.
        /// </summary>
        /// <value>Collection of unit elements.</value>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public UnitCollection UnitCollection
        {
            get
            {
                return (UnitCollection)this[""];
            }
        }
        #endregion
    }

    public sealed class UnitCollection : ConfigurationElementCollection
    {
        #region Construction and Initialization

        protected override ConfigurationElement CreateNewElement()
        {
            return new UnitElement();
        }

        public const string elementName = "Unit";

        /// <summary>
        /// Name is the key that the by-name indexer below looks up.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((UnitElement)element).Name;
        }

        #endregion

        #region Orverrides

        /// <summary>
        /// BasicMap means entries appear directly as Unit elements, with no add, remove or clear
        /// directives.
        /// </summary>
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
        #endregion Overrides

        #region Access Methods
        public UnitElement this[int index]
        {
            get
            {
                return (UnitElement)BaseGet(index);
            }
            set
            {
                // Replaces an existing entry by removing the element at that position before
                // inserting the new one at the same index.
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }


        new public UnitElement this[string Name]
        {
            get
            {
                return (UnitElement)BaseGet(Name);
            }
        }
        #endregion Access Methods

    }
}
