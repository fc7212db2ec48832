using System;
using System.Configuration;
namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    #region collection
    /// <summary>
    /// The SystemMessageCollection class is the collection of SystemMessageElement entries
    /// </summary>
#pragma warning disable 618
    public sealed class SystemMessageCollection : ConfigurationElementCollection
#pragma warning restore 618
    {
        /// <summary>
        /// The elementName constant defines the name of this config-element
        /// </summary>
        public const string elementName = "SystemMessage";
        /// <summary>
        /// create a element in the section when called by the .NET configuration framework
        /// </summary>
        /// <returns>A new SystemMessageElement instance</returns>
        protected override ConfigurationElement CreateNewElement()
        {
            // The configuration framework calls this for every SystemMessage tag it reads, so the
            // type returned here decides which attributes an entry may carry.
            return new SystemMessageElement();
        }
        /// <summary>
        /// Get the key of an element
        /// </summary>
        /// <param name="element">The element</param>
        /// <returns>The name of the element</returns>
        protected override Object GetElementKey(ConfigurationElement element)
        {
            // Name is the lookup key, so the string indexer depends on it. Any element that is not
            // a SystemMessageElement makes this cast throw.
            return ((SystemMessageElement)element).Name;
        }
        /// <summary>
        /// Return the collection behaviour type of this elementcollection (always BasicMap)
        /// </summary>
        /// <returns>ConfigurationElementCollectionType: BasicMap</returns>
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                // With BasicMap, entries are plain SystemMessage tags in the file, with no add,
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
                // stops existing entries from loading.
                return elementName;
            }
        }
        /// <summary>
        /// Indexer for Element
        /// </summary>
        /// <param name="index">Index</param>
        /// <value>SystemMessageElement</value>
        public SystemMessageElement this[int index]
        {
            get
            {
                return (SystemMessageElement)BaseGet(index);
            }
            set
            {
                // Removing the old entry first lets the new one take the same position, instead of
                // pushing the old entry to the next index.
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
        /// <value>SystemMessageElement</value>
        public new SystemMessageElement this[string Name]
        {
            get
            {
                // Returns null when no entry has this name. The new modifier hides the inherited
                // attribute indexer, so this looks up entries, not element properties.
                return (SystemMessageElement)BaseGet(Name);
            }
        }
    }
    #endregion
} // of namespace
