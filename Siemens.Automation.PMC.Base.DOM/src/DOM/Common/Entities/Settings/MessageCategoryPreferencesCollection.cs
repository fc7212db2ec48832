/*
 * Exposes the repeated MessageCategoryPreferences child elements of a configuration section as a
 * typed collection of MessageCategoryPreferencesElement. When reading, the configuration system
 * calls CreateNewElement for each such child and GetElementKey to key it. Entries are therefore
 * keyed by their parsed category enum, while the string indexer searches by the Name attribute
 * instead.
 */
using System;
using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    public sealed class MessageCategoryPreferencesCollection
        : ConfigurationElementCollection
    {
        #region Definitions

        /// <summary>
        /// Tag name that the BasicMap collection matches child elements against, returned through
        /// ElementName.
        /// </summary>
        public const string elementName = "MessageCategoryPreferences";

        #endregion

        #region Constructors

        #endregion

        #region ConfigurationElementCollection overrides

        protected override ConfigurationElement CreateNewElement()
        {
            return new MessageCategoryPreferencesElement();
        }

        protected override Object GetElementKey(ConfigurationElement element)
        {
            // The key comes from Enum.Parse on EnumValueName, so an entry whose value names no
            // category throws here.
            return ((MessageCategoryPreferencesElement)element).MessageCategoryType;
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


        new public MessageCategoryPreferencesElement this[Int32 index]
        {
            get
            {
                return (MessageCategoryPreferencesElement)BaseGet(index);
            }
            set
            {
                // An occupied slot is emptied first so the new entry takes the same position.
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }


        new public MessageCategoryPreferencesElement this[string Name]
        {
            get
            {
                // Linear, case-sensitive scan that returns the first match, or null when no Name
                // matches.
                for (Int32 i = 0; i < Count; i++)
                {
                    MessageCategoryPreferencesElement element = (MessageCategoryPreferencesElement)BaseGet(i);
                    if (element != null && element.Name == Name)
                    {
                        return element;
                    }
                }
                return null;
            }
        }

        #endregion
    }
}
