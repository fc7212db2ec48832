/*
 * Holds UnitElement entries read from child tags named by elementName in a BasicMap collection,
 * keyed by each element's Name.
 */
using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    public sealed class UnitCollection : ConfigurationElementCollection
    {
        public const string elementName = "Unit";

        protected override ConfigurationElement CreateNewElement()
        {
            return new UnitElement();
        }

        /// <summary>
        /// Name is the key used for the string indexer lookup.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((UnitElement)element).Name;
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

        public UnitElement this[int index]
        {
            get
            {
                return (UnitElement)this.BaseGet(index);
            }
            set
            {
                // An existing entry is removed first so the insert replaces the entry at that
                // index.
                if (this.BaseGet(index) != null)
                {
                    this.BaseRemoveAt(index);
                }
                this.BaseAdd(index, value);
            }
        }

        /// <summary>
        /// Hides the base indexer so that a lookup by Name returns a typed UnitElement.
        /// </summary>
        public new UnitElement this[string Name]
        {
            get
            {
                return (UnitElement)this.BaseGet(Name);
            }
        }
    }
}
