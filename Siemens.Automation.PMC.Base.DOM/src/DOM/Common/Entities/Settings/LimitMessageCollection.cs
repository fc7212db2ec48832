using System;
using System.Configuration;
namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    #region collection
    /// <summary>
    /// The LimitMessageCollection class is the collection of LimitMessageElement entries
    /// </summary>
#pragma warning disable 618
    public sealed class LimitMessageCollection : ConfigurationElementCollection
#pragma warning restore 618
    {
        /// <summary>
        /// The elementName constant defines the name of this config-element
        /// </summary>
        public const string elementName = "LimitMessage";
        /// <summary>
        /// create a element in the section when called by the .NET configuration framework
        /// </summary>
        /// <returns>A new LimitMessageElement instance</returns>
        protected override ConfigurationElement CreateNewElement()
        {
            // The configuration framework calls this for every LimitMessage tag it reads, so the
            // type returned here decides which attributes are accepted.
            return new LimitMessageElement();
        }
        /// <summary>
        /// Get the key of an element
        /// </summary>
        /// <param name="element">The element</param>
        /// <returns>The name of the element</returns>
        protected override Object GetElementKey(ConfigurationElement element)
        {
            // Name is the lookup key, so the string indexer depends on it. Any element that is not
            // a LimitMessageElement makes this cast throw.
            return ((LimitMessageElement)element).Name;
        }
        /// <summary>
        /// Return the collection behaviour type of this elementcollection (always BasicMap)
        /// </summary>
        /// <returns>ConfigurationElementCollectionType: BasicMap</returns>
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                // With BasicMap, entries are plain LimitMessage tags, with no add, remove or clear
                // directives.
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
                // This must match the tag in the preferences file. Renaming the constant stops
                // existing limit messages from loading.
                return elementName;
            }
        }
        /// <summary>
        /// Indexer for Element
        /// </summary>
        /// <param name="index">Index</param>
        /// <value>LimitMessageElement</value>
        public LimitMessageElement this[int index]
        {
            get
            {
                return (LimitMessageElement)BaseGet(index);
            }
            set
            {
                // Removing the old entry first lets the new element occupy the same index rather
                // than moving the old one down a place.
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
        /// <value>LimitMessageElement</value>
        public new LimitMessageElement this[string Name]
        {
            get
            {
                // Returns null when no entry has this name. The new modifier hides the inherited
                // attribute indexer, so this looks up entries, not properties.
                return (LimitMessageElement)BaseGet(Name);
            }
        }
    }
    #endregion
} // of namespace
