using System;
using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    /// <summary>
    /// A strongly typed Collection of MediumElement objects.
    /// </summary>
    public sealed class MediumCollection : ConfigurationElementCollection
    {
       
        /// <summary>
        /// Every entry in the configuration file is written as a Medium element.
        /// </summary>
        public const string elementName = "Medium";

        /// <summary>
        /// Creates the element
        /// </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            return new MediumElement();
        }
        /// <summary>
        /// Gets the element key.
        /// </summary>
        /// <param name="element">The element.</param>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // Entries are keyed by their Name attribute. Lookups by string use this key.
            return((MediumElement)element).Name;
        }

        /// <summary>
        /// Collection Type
        /// </summary>
        /// <returns> ConfigrationElementCollectionType </returns>
        public override ConfigurationElementCollectionType CollectionType 
        {
            get
            {
                // BasicMap lists entries as plain Medium elements, without add, remove or clear
                // directives.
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

        /// <returns> MediumElement </returns>
         public MediumElement this[int index]
        {
            get
            {
                return (MediumElement)BaseGet(index);
            }
            set
            {
                // An existing entry at the index is removed first, so the new entry takes its
                // place.
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }
         /// <returns> Name </returns>
         public new MediumElement this[string Name]
        {
            get
            {
                // Returns null when no entry has this name.
                return (MediumElement)BaseGet(Name);
            }
        }



    }
}
