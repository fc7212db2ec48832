using System;
using System.Configuration;
namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    #region collection
    /// <summary>
    /// The ObjectLibraryElementCollection class is the collection of ObjectLibraryElement entries
    /// </summary>
#pragma warning disable 618
    public sealed class ObjectLibraryElementCollection : ConfigurationElementCollection
#pragma warning restore 618
    {
        /// <summary>
        /// The elementName constant defines the name of this config-element
        /// </summary>
        public const string elementName = "ObjectLibrary";
        /// <summary>
        /// create a element in the section when called by the .NET configuration framework
        /// </summary>
        /// <returns>A new ObjectLibraryElement instance</returns>
        protected override ConfigurationElement CreateNewElement()
        {
            // The configuration framework calls this for every ObjectLibrary tag it reads, so the
            // type returned here fixes which attributes an entry may carry.
            return new ObjectLibraryElement();
        }
        /// <summary>
        /// Get the key of an element
        /// </summary>
        /// <param name="element">The element</param>
        /// <returns>The name of the element</returns>
        protected override Object GetElementKey(ConfigurationElement element)
        {
            // Name is the lookup key, so the string indexer depends on it. Any element that is not
            // an ObjectLibraryElement makes this cast throw.
            return ((ObjectLibraryElement)element).Name;
        }
        /// <summary>
        /// Return the collection behaviour type of this elementcollection (always BasicMap)
        /// </summary>
        /// <returns>ConfigurationElementCollectionType: BasicMap</returns>
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                // With BasicMap, entries are plain ObjectLibrary tags in the file, with no add,
                // remove or clear directives.
                return ConfigurationElementCollectionType.BasicMap;
            }
        }
        /// <summary>
        /// format the name of the element accessing in the section
        /// </summary>
        /// <value>elementName</value>
        protected override string ElementName
        {
            get
            {
                // This must match the tag used in the preferences file. Renaming the constant
                // stops existing libraries from loading.
                return elementName;
            }
        }
        /// <summary>
        /// Indexer for Element
        /// </summary>
        /// <param name="index">Index</param>
        /// <value>ObjectLibraryElement</value>
        public ObjectLibraryElement this[int index]
        {
            get
            {
                return (ObjectLibraryElement)BaseGet(index);
            }
            set
            {
                // Removing the old entry first keeps the replacement at the same position, instead
                // of shifting the old entry to the next index.
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }
        /// <summary>
        /// Indexer for Element
        /// </summary>
        /// <param name="Name">Name</param>
        /// <value>ObjectLibraryElement</value>
        public new ObjectLibraryElement this[string Name]
        {
            get
            {
                // Returns null when no library has this name. The new modifier hides the inherited
                // attribute indexer, so this looks up entries, not properties.
                return (ObjectLibraryElement)BaseGet(Name);
            }
        }
    }
    #endregion
} // of namespace
